/*
 * Loads prefabs, sprites and textures by building Resources paths under fixed top folders: Prehab,
 * Sprite and Texture. The prefab helpers pass the loaded prefab, the parent and the position flag
 * on to MakeKit.cloneObject.
 */
using UnityEngine;


public static class GetResourcesKit {

    /** Resources/Prehab 内のプレハブを取得 */
    public static GameObject prehab (string fileName){

        // Resources.Load returns null when no asset of that type is at the path.
        return Resources.Load<GameObject> ("Prehab/" + fileName);

    }

    /** Resources/Prehab 内のプレハブを親の子として生成 */
    public static GameObject makePrehabContents (string fileName, GameObject parentObject, bool isWorldPosition){

        return MakeKit.cloneObject (prehab (fileName), parentObject, isWorldPosition);

    }

    /** Resources/Prehab/フォルダ 内のプレハブを親の子として生成 */
    public static GameObject makePrehabContents (string folderName, string fileName, GameObject parentObject, bool isWorldPosition){

        // Joins folder and file with a slash and reuses the single-path overload, so ("UI", "Btn")
        // loads "Prehab/UI/Btn".
        return makePrehabContents (folderName + "/" + fileName, parentObject, isWorldPosition);

    }

    /** Resources/Sprite/フォルダ 内のスプライトを取得 */
    public static Sprite sprite (string folderName, string fileName){

        return Resources.Load<Sprite> ("Sprite/" + folderName + "/" + fileName);

    }

    /** 複数に分割したスプライト画像から、その一枚を取得 */
    public static Sprite multiSprite (string folderName, string multiSpriteName, string spriteName){

        // The sheet name is one more path segment: "Sprite/" + folder + "/" + sheet + "/" +
        // sprite.
        return Resources.Load<Sprite> ("Sprite/" + folderName + "/" + multiSpriteName + "/" + spriteName);

    }

    /** Resources/Texture/フォルダ/サブフォルダ 内のテクスチャを取得 */
    public static Texture texture (string folderName, string subFolderName, string fileName){

        return Resources.Load<Texture> ("Texture/" + folderName + "/" + subFolderName + "/" + fileName);

    }
}
