/*
 * Keeps one bool on a GameObject as a component, so scripts can share the value through the
 * object. setBool adds the component on first use, while getSelf and getBool only read it and log
 * an error when it is absent.
 */
using UnityEngine;


// 他のゲームオブジェクトのデータを参照することがないように
// 変数を保持する時は一個のオブジェクトに一個の型の変数しか保持しないこと

public class MemorizeBool : MonoBehaviour
{
	public bool isTrue;
	
	
	public static MemorizeBool getSelf( GameObject targetObject )
	{
		MemorizeBool memorizeBoolScript = targetObject.GetComponent<MemorizeBool>();
		
		if( memorizeBoolScript == null )
		{
			Debug.Log("ERROR! MemorizeBool : No Component self");
		}
		
		return memorizeBoolScript;
	}
	
	public static bool getBool( GameObject targetObject )
	{
		// Default result when the component is missing, so an absent value reads as true, not
		// false.
		bool returnBool = true;
		
		MemorizeBool memorizeBoolScript = targetObject.GetComponent<MemorizeBool>();
		
		if( memorizeBoolScript == null )
		{
			Debug.Log("ERROR! MemorizeBool : No Component self");
		}
		else
		{
			returnBool = memorizeBoolScript.isTrue;
		}
		
		return returnBool;
	}
	
	public static void setBool( GameObject targetObject , bool IsTrue )
	{
		MemorizeBool memorizeBoolScript = targetObject.GetComponent<MemorizeBool>();
		
		if( memorizeBoolScript == null )
		{
			// The first write creates the component, so setBool must come before any read for the
			// value to exist.
			memorizeBoolScript = targetObject.AddComponent<MemorizeBool>();
		}
		
		memorizeBoolScript.isTrue = IsTrue;
	}
	
}
