/*
 * A component that holds one int on its GameObject. getSelf fetches it, logging an error and
 * returning null when the object has none.
 */
using UnityEngine;


// 他のゲームオブジェクトのデータを参照することがないように
// 変数を保持する時は一個のオブジェクトに一個の型の変数しか保持しないこと

public class MemorizeNumbers : MonoBehaviour
{
	public int index;
	
	
	public static MemorizeNumbers getSelf( GameObject targetObject )
	{
		MemorizeNumbers memorizeNumbersScript = targetObject.GetComponent<MemorizeNumbers>();
		
		if( memorizeNumbersScript == null )
		{
			Debug.Log("ERROR! MemorizeNumbers : No Component self");
		}
		
		return memorizeNumbersScript;
	}
}
