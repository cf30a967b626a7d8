/*
 * Keeps one UI Image reference on a GameObject as a component, for scripts that look it up through
 * that object. The setter is named setObject but stores an Image; it adds the component on first
 * use. getSelf and getImage only read, logging an error when it is absent.
 */
using UnityEngine;
using UnityEngine.UI;


// 他のゲームオブジェクトのデータを参照することがないように
// 変数を保持する時は一個のオブジェクトに一個の型の変数しか保持しないこと


public class MemorizeImage : MonoBehaviour
{
	public Image image;
	
	
	public static MemorizeImage getSelf( GameObject targetObject )
	{
		MemorizeImage memorizeImageScript = targetObject.GetComponent<MemorizeImage>();
		
		if( memorizeImageScript == null )
		{
			Debug.Log("ERROR! MemorizeImage : No Component self");
		}
		
		return memorizeImageScript;
	}
	
	public static Image getImage( GameObject targetObject )
	{
		// Returned as null when the component is missing, the same result as a stored null image.
		Image returnImage = null;
		
		MemorizeImage memorizeImageScript = targetObject.GetComponent<MemorizeImage>();
		
		if( memorizeImageScript == null )
		{
			Debug.Log("ERROR! MemorizeImage : No Component self");
		}
		else
		{
			returnImage = memorizeImageScript.image;
		}
		
		return returnImage;
	}
	
	public static void setObject( GameObject targetObject , Image setImage  )
	{
		MemorizeImage memorizeImageScript = targetObject.GetComponent<MemorizeImage>();
		
		if( memorizeImageScript == null )
		{
			// Added on the first write, so later calls replace the one stored Image.
			memorizeImageScript = targetObject.AddComponent<MemorizeImage>();
		}
		
		memorizeImageScript.image = setImage;
	}
	
}
