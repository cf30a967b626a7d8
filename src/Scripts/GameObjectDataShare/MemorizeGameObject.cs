/*
 * Keeps one GameObject reference on a host GameObject as a component, so other scripts can reach
 * it through the host. setObject adds the component on first use, while getSelf and getObject only
 * read it and log an error when it is missing.
 */
using UnityEngine;


// 他のゲームオブジェクトのデータを参照することがないように
// 変数を保持する時は一個のオブジェクトに一個の型の変数しか保持しないこと


public class MemorizeGameObject : MonoBehaviour
{
	public GameObject obj;
	
	
	public static MemorizeGameObject getSelf( GameObject targetObject )
	{
		MemorizeGameObject gameobjectScript = targetObject.GetComponent<MemorizeGameObject>();
		
		if( gameobjectScript == null )
		{
			Debug.Log("ERROR! MemorizeGameObject : No Component self");
		}
		
		return gameobjectScript;
	}
	
	public static GameObject getObject( GameObject targetObject )
	{
		// Stays null when the component is missing, so callers can't tell that case from a stored
		// null reference.
		GameObject returnObject = null;
		
		MemorizeGameObject gameobjectScript = targetObject.GetComponent<MemorizeGameObject>();
		
		if( gameobjectScript == null )
		{
			Debug.Log("ERROR! MemorizeGameObject : No Component self");
		}
		else
		{
			returnObject = gameobjectScript.obj;
		}
		
		return returnObject;
	}
	
	public static void setObject( GameObject targetObject , GameObject setObj  )
	{
		MemorizeGameObject gameobjectScript = targetObject.GetComponent<MemorizeGameObject>();
		
		if( gameobjectScript == null )
		{
			// Created lazily, so calling setObject again overwrites the single stored reference
			// instead of adding a second one.
			gameobjectScript = targetObject.AddComponent<MemorizeGameObject>();
		}
		
		gameobjectScript.obj = setObj;
	}
	
}
