/*
 * Static helpers that change a GameObject's look or hierarchy order. Colour and alpha setters pick
 * the first matching component: a Renderer's material, then Image, RawImage, Text. Image and Text
 * helpers log and do nothing when the component is absent. The sibling helpers reorder an object
 * among its parent's children, optionally relative to another object.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;

public class ChangeObjectKit : MonoBehaviour {

    /** 3Dオブジェクト・UIオブジェクト関係なく、渡したオブジェクトの色と透明度を全て変更 */
    public static void color (GameObject obj, Color color) {

        /** 色 */
        if(obj.GetComponent<Renderer>() != null){

            // Reading Renderer.material gives this renderer its own material instance, so the
            // change does not reach other objects sharing the material.
            Material mtr = obj.GetComponent<Renderer>().material;

            if (mtr != null) {

                mtr.color = color;

            } else {

                MakeKit.log ("ERROR! ChangeObjectDataKit : None material of renderer");

            }

        } else if (obj.GetComponent<Image> () != null) {

            Image image = obj.GetComponent<Image> ();

            image.color = color;

        } else if (obj.GetComponent<RawImage> () != null) {

            RawImage image = obj.GetComponent<RawImage> ();

            image.color = color;

        } else if (obj.GetComponent<Text> () != null) {

            Text text = obj.GetComponent<Text> ();

            text.color = color;

        } else if (obj.GetComponent<SpriteRenderer> () != null) {

            SpriteRenderer render = obj.GetComponent<SpriteRenderer> ();

            render.color = color;

        } else {

            MakeKit.log ("ERROR! ChangeObjectDataKit : None Color");

        }

    }

    /** 3Dオブジェクト・UIオブジェクト関係なく、渡したオブジェクトの色と透明度を全て変更 */
    public static void alpha (GameObject obj, float a) {

        if(obj.GetComponent<Renderer>() != null){

            Material mtr = obj.GetComponent<Renderer>().material;

            if (mtr != null) {

                // Color converts to Vector4 with alpha in w, so only alpha changes and r, g, b are
                // kept.
                Vector4 color = mtr.color;
                color.w = a;

                mtr.color = color;

            } else {

                MakeKit.log ("ERROR! ChangeObjectDataKit : None material of renderer");

            }

        } else if (obj.GetComponent<Image> () != null) {

            Image image = obj.GetComponent<Image> ();

            Vector4 color = image.color;
            color.w = a;

            image.color = color;

        } else if (obj.GetComponent<RawImage> () != null) {

            RawImage image = obj.GetComponent<RawImage> ();

            Vector4 color = image.color;
            color.w = a;

            image.color = color;

        } else if (obj.GetComponent<Text> () != null) {

            Text text = obj.GetComponent<Text> ();

            Vector4 color = text.color;
            color.w = a;

            text.color = color;

        } else if (obj.GetComponent<SpriteRenderer> () != null) {

            SpriteRenderer render = obj.GetComponent<SpriteRenderer> ();

            Vector4 color = render.color;
            color.w = a;

            render.color = color;

        } else {

            MakeKit.log ("ERROR! ChangeObjectDataKit : None Color");

        }

    }

    /** UIImage画像の切替 */
    public static void UIImageSprite(GameObject anyObject, Sprite newSprite){
    
        Image imageCom = anyObject.GetComponent<Image>();

        if(imageCom != null){

            imageCom.sprite = newSprite;

        }else{

            Debug.Log("ERROR! ChangeObjectDataKit : None UIImage");

        }
    
    }

    /** UIImageのX座標移動 */
    public static void UIImagePositionPlus_x(GameObject anyObject, float plusX){

        Image image = anyObject.GetComponent<Image>();

        if(image != null){
            TransformExtensions.localPositionPlus_x(image.rectTransform, plusX);
        }else{
            Debug.Log ("ERROR! ChangeObjectDataKit : None UIImage");
        }

    }

    /** UIImageの大きさ、X,Yで倍数指定 */
    public static void UIImageScale(GameObject anyObject, float x, float y){

        Image image = anyObject.GetComponent<Image>();

        if(image != null){
            // Z scale is always reset to 1 and only X and Y take the given factors.
            image.rectTransform.localScale = new Vector3(x,y,1);
        }else{
            Debug.Log ("ERROR! ChangeObjectDataKit : None UIImage");
        }

    }

    /** UIImageの不透明度の変更 (0.0f~1.0f) */
    public static void UIImageAlpha(GameObject anyObject, float alpha){

        Image image = anyObject.GetComponent<Image>();

        if(image != null){
            // alphaOfcolor returns a Vector4, which converts back to Color; rgb is kept and alpha
            // replaced.
            image.color = ChangeKit.alphaOfcolor (image.color, alpha);
        }else{
            Debug.Log ("ERROR! ChangeObjectDataKit : None UIImage");
        }

    }

    /** UIImageの表示、非表示 */
    public static void UIImageEnabled(GameObject anyObject, bool setBool){

        Image image = anyObject.GetComponent<Image>();

        if(image != null){

            // Writes only on a real change, so repeated calls with the same value leave the
            // component untouched.
            if(image.enabled != setBool){
                image.enabled = setBool;
            }

        }else{
            Debug.Log ("ERROR! ChangeObjectDataKit : None UIImage");
        }

    }

    /** UITextの文字列を切替、テキストが倍の文字数数になる場合に使用,1フレーム時間必要 */
    public static IEnumerator UITextStringAfterOneFrame_IE(GameObject anyObject, string setText){

        // 1フレーム時間として透明化
        alpha (anyObject, 0f);

        // 1フレーム休み
        yield return null;

        Text text = anyObject.GetComponent<Text>();

        if(text != null){
            text.text = setText;
        }else{
            Debug.Log ("ERROR! ChangeObjectDateKit : None UIText");
        }

        //透明化解除
        alpha (anyObject, 1f);

    }

    /** UITextの文字列を切替 */
    public static void UITextString(GameObject anyObject, string setText){

        Text text = anyObject.GetComponent<Text>();

        if(text != null){
            text.text = setText;
        }else{
            Debug.Log ("ERROR! ChangeObjectDateKit : None UIText");
        }

    }

    /** UITextのアルファ値変更 (0.0f~1.0f) */
    public static void UITextAlpha(GameObject anyObject, float alpha){

        Text text = anyObject.GetComponent<Text>();

        if(text != null){
            text.color = ChangeKit.alphaOfcolor (text.color, alpha);
        }else{
            Debug.Log ("ERROR! ChangeObjectDateKit : None UIText");
        }

    }

    /** オブジェクトの位置を階層順で変更 */
	public static void setSiblingIndex(GameObject anyObject, int index){

        // Negative indices are ignored silently.
        if(index >= 0){

            // UIの場合
            RectTransform rectT = anyObject.GetComponent<RectTransform>();

            if(rectT != null){
                rectT.SetSiblingIndex(index);
            }else{
                anyObject.transform.SetSiblingIndex(index);
            }

        }

	}

    /** オブジェクトの現在の位置を取得する */
    public static int getSiblingIndex(GameObject anyObject){

        int siblingIndex = 0;

        // UIの場合
        RectTransform rectT = anyObject.GetComponent<RectTransform>();

        if(rectT != null){
            siblingIndex = rectT.GetSiblingIndex();
        }else{
            siblingIndex = anyObject.transform.GetSiblingIndex();
        }

        return siblingIndex;
    }

    /** オブジェクトの位置を１つ上に変更する */
    public static void upSiblingIndex(GameObject anyObject){

        int setIndex = getSiblingIndex(anyObject);

        // Index 0 is already first, so nothing moves.
        if(setIndex > 0){

            setSiblingIndex(anyObject, setIndex - 1);

        }else{

            //　一番上の場合は変更しない

        }

    }

    /** オブジェクトの位置を１つ下に変更する */
    public static void downSiblingIndex(GameObject anyObject){

        int setIndex = getSiblingIndex(anyObject);

        // No upper bound check here; the index is passed to setSiblingIndex as is.
        setSiblingIndex(anyObject, setIndex + 1);

    }

    /** 指定したオブジェクトの一つ上に、変更されるオブジェクトを変更する */
	public static void upSiblingIndex(GameObject anyObject, GameObject ofTheObject){

        RectTransform rectT_anyObject = anyObject.GetComponent<RectTransform>();
        RectTransform rectT_ofTheObject = ofTheObject.GetComponent<RectTransform>();

        // Both objects must be UI or both non-UI, or the call logs and returns.
        if((rectT_anyObject == null && rectT_ofTheObject != null) || (rectT_anyObject != null && rectT_ofTheObject == null)){
        
            Debug.Log("ERROR! ChangeObjectDateKit : No mach parent object");
            return;
            
        }

        if(rectT_ofTheObject != null){

            // 親がない場合は考えない
            if(rectT_ofTheObject.parent == null){
                Debug.Log("ERROR! ChangeObjectDateKit : None parent object");
                return;
            }

            GameObject parentObj = rectT_ofTheObject.parent.gameObject;

            if (rectT_anyObject.parent == null || rectT_anyObject.parent.gameObject != parentObj) {
                // Setting parent through the property keeps the world position; anyObject joins
                // the target's parent first if it sits elsewhere.
                rectT_anyObject.parent = parentObj.transform;
            }

            int setInt = rectT_ofTheObject.GetSiblingIndex ();

            // 前から動かす場合は、抜けた分だけ詰める
            if (rectT_anyObject.GetSiblingIndex () < setInt) {
                setInt--;
            }

            rectT_anyObject.SetSiblingIndex (setInt);

        }else{

            // 親がない場合は考えない
            if(ofTheObject.transform.parent == null){
                Debug.Log("ERROR! ChangeObjectDateKit : None parent object");
                return;
            }

            GameObject parentObj = ofTheObject.transform.parent.gameObject;

            // Same reparenting and index adjustment as the UI branch, using the plain Transform.
            if (anyObject.transform.parent == null || anyObject.transform.parent.gameObject != parentObj) {
                anyObject.transform.parent = parentObj.transform;
            }

            int setInt = ofTheObject.transform.GetSiblingIndex ();

            if (anyObject.transform.GetSiblingIndex () < setInt) {
                setInt--;
            }

            anyObject.transform.SetSiblingIndex (setInt);

        }

	}

    /** 指定したオブジェクトの一つ下に、変更されるオブジェクトを変更する */
    public static void downSiblingIndex(GameObject anyObject, GameObject ofTheObject){

        RectTransform rectT_anyObject = anyObject.GetComponent<RectTransform>();
        RectTransform rectT_ofTheObject = ofTheObject.GetComponent<RectTransform>();

        if((rectT_anyObject == null && rectT_ofTheObject != null) || (rectT_anyObject != null && rectT_ofTheObject == null)){

            Debug.Log("ERROR! ChangeObjectDateKit : No mach parent object");
            return;

        }

        if(rectT_ofTheObject != null){

            if(rectT_ofTheObject.parent == null){
                Debug.Log("ERROR! ChangeObjectDateKit : None parent object");
                return;
            }

            GameObject parentObj = rectT_ofTheObject.parent.gameObject;

            if (rectT_anyObject.parent == null || rectT_anyObject.parent.gameObject != parentObj) {
                rectT_anyObject.parent = parentObj.transform;
            }

            int setInt = rectT_ofTheObject.GetSiblingIndex ();

            // 前から動かす場合は、抜けた分だけ詰める
            if (rectT_anyObject.GetSiblingIndex () < setInt) {
                setInt--;
            }

            // Same adjustment plus one to land after the target. E.g. A B C D, moving A below C: 2
            // becomes 1, then 2, giving B C A D.
            rectT_anyObject.SetSiblingIndex (setInt + 1);

        }else{

            // 親がない場合は考えない
            if(ofTheObject.transform.parent == null){
                Debug.Log("ERROR! ChangeObjectDateKit : None parent object");
                return;
            }

            GameObject parentObj = ofTheObject.transform.parent.gameObject;

            if (anyObject.transform.parent == null || anyObject.transform.parent.gameObject != parentObj) {
                anyObject.transform.parent = parentObj.transform;
            }

            int setInt = ofTheObject.transform.GetSiblingIndex ();

            if (anyObject.transform.GetSiblingIndex () < setInt) {
                setInt--;
            }

            anyObject.transform.SetSiblingIndex (setInt + 1);
        
        }

    }

    /** オブジェクトの位置を一番上に変更する */
    public static void mostUpSiblingIndex(GameObject anyObject){

        setSiblingIndex (anyObject, 0);

    }

    /** オブジェクトの位置を子の階層で一番下に変更する */
    public static void mostDownSiblingIndex(GameObject anyObject){

        RectTransform rectT = anyObject.GetComponent<RectTransform>();

        if(rectT != null){

            // An object that is its own root has no parent to reorder within, so it logs and
            // returns.
            if(rectT.root == anyObject.transform){
                Debug.Log("ERROR! ChangeObjectDateKit : None parent object");
                return;
            }

            GameObject parentObj = rectT.parent.gameObject;

            // Passes the parent's child count as the index; e.g. with 4 children it passes 4.
            int setInt = parentObj.transform.childCount;

            rectT.SetSiblingIndex(setInt);

        }else{

            if(anyObject.transform.root == anyObject.transform){
                Debug.Log("ERROR! ChangeObjectDateKit : None parent object");
                return;
            }

            GameObject parentObj = anyObject.transform.parent.gameObject;

            int setInt = parentObj.transform.childCount;

            anyObject.transform.SetSiblingIndex (setInt);

        }

    }

}
