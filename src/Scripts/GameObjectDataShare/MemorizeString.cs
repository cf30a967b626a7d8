/*
 * A component that holds three strings on its GameObject; CharaKit sets text01 to "Chara" to mark
 * character models. getSelf returns the component, or logs and returns null.
 */
using UnityEngine;


// 他のゲームオブジェクトのデータを参照することがないように
// 変数を保持する時は一個のオブジェクトに一個の型の変数しか保持しないこと

public class MemorizeString : MonoBehaviour
{
	public string text01;
	public string text02;
	public string text03;
	
	
	public static MemorizeString getSelf( GameObject targetObject )
	{
		MemorizeString memorizeStringScript = targetObject.GetComponent<MemorizeString>();
		
		if( memorizeStringScript == null )
		{
			Debug.Log("ERROR! MemorizeString : No Component self");
		}
		
		return memorizeStringScript;
	}
}
