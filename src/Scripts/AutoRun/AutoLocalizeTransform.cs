/*
 * Applies language-specific layout overrides once, when the object awakes. If the device's system
 * language matches the chosen language, each enabled group (position, rotation, scale, and for UI
 * objects size) is written to the object's RectTransform or Transform, in local or world space as
 * set. Afterwards the component removes itself, so it never runs again or costs anything per
 * frame.
 */
using UnityEngine;

namespace autoRun
{
	public class AutoLocalizeTransform : MonoBehaviour {
		
		
		// 変更後のパラメータ
		// ※このコンポーネントを追加した時点から設定されているパラメータを設定するので、追加する前に入力しておく
		
		//---------------------------------------- Transform
		public Vector3 position = new Vector3( 0f,0f,0f );
		/// <summary>
		/// Euler angles in degrees, written as localEulerAngles or eulerAngles depending on
		/// isLocalRotation.
		/// </summary>
		public Vector3 rotation = new Vector3( 0f,0f,0f );
		/// <summary>
		/// Defaults to zero, so it must be filled in when isChangeScale is on, or the object is
		/// scaled to nothing.
		/// </summary>
		public Vector3 scale = new Vector3( 0f,0f,0f );
		/// <summary>
		/// Width and height for sizeDelta; used only when the object has a RectTransform.
		/// </summary>
		public Vector2 size = new Vector2( 0f,0f );
		
		//---------------------------------------- setting
		public bool isChangePosition;
		public bool isLocalPosition;
		public bool isChangeRotation;
		public bool isLocalRotation;
		public bool isChangeScale;
		
		public bool isChangeSize;
		
		/// <summary>
		/// True only when the system language equals the selected one. For example, Chinese matches
		/// only SystemLanguage.ChineseSimplified, so a device set to Traditional Chinese gets no
		/// change.
		/// </summary>
		private bool isLanguageOfTheTarget
		{
			get{
				bool br = false;
				
				if( language == LanguageType.English )
				{
					if( Application.systemLanguage == SystemLanguage.English )
					{
						br = true;
					}
				}
				else if( language == LanguageType.Japanese )
				{
					if( Application.systemLanguage == SystemLanguage.Japanese )
					{
						br = true;
					}
				}
				else if( language == LanguageType.Chinese )
				{
					if( Application.systemLanguage == SystemLanguage.ChineseSimplified )
					{
						br = true;
					}
				}
				
				return br;
			}
		}
		
		public enum LanguageType
		{
			English,
			Japanese,
			Chinese,
			
		}
		public LanguageType language;
		
		// Use this for initialization
		void Awake () {
			
			// 対象がRectTransformかどうか調べる
			bool isRect = false;
			
			bool isError = false;
			
			// On a UI object the RectTransform found next is also its Transform, so isRect decides
			// which reference the writes below go through.
			Transform selfTransform = gameObject.GetComponent<Transform>();
			RectTransform selfRectTransform = gameObject.GetComponent<RectTransform>();
			if( selfRectTransform != null )
			{
				isRect = true;
			}
			else if( selfTransform == null )
			{
				isError = true;
				Debug.Log( "Error! AutoLocalizeTransform : None transform component" );
			}
			
			
			if( ! isError )
			{
				if( isChangePosition && isLanguageOfTheTarget )
				{
					if( isRect )
					{
						if( isLocalPosition )
						{
							selfRectTransform.localPosition = position;
						}
						else
						{
							selfRectTransform.position = position;
						}
					}
					else
					{
						if( isLocalPosition )
						{
							selfTransform.localPosition = position;
						}
						else
						{
							selfTransform.position = position;
						}
					}
				}
				
				
				if( isChangeRotation && isLanguageOfTheTarget )
				{
					if( isRect )
					{
						if( isLocalRotation )
						{
							selfRectTransform.localEulerAngles = rotation;
						}
						else
						{
							selfRectTransform.eulerAngles = rotation;
						}
					}
					else
					{
						if( isLocalRotation )
						{
							selfTransform.localEulerAngles = rotation;
						}
						else
						{
							selfTransform.eulerAngles = rotation;
						}
					}
				}
				
				
				// Scale is always set as localScale; there is no world-space option for it.
				if( isChangeScale && isLanguageOfTheTarget )
				{
					if( isRect )
					{
						selfRectTransform.localScale = scale;
					}
					else
					{
						selfTransform.localScale = scale;
					}
				}
				
				
				// sizeDelta exists only on RectTransform, so plain Transforms skip this even when
				// isChangeSize is set.
				if( isChangeSize && isLanguageOfTheTarget && isRect )
				{
					selfRectTransform.sizeDelta = size;
				}
				
			}
			
			// Runs whether or not anything matched, so the override is a one-shot applied at load.
			Destroy(this);
			
		}
		
		
		
	}
}
