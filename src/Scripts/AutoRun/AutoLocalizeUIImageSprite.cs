/*
 * On awake, swaps the sprite of this object's UI Image for setSprite when the system language
 * matches the chosen language. It then clears the reference and destroys itself, so the swap
 * happens at most once.
 */
using UnityEngine;

namespace autoRun
{
	public class AutoLocalizeUIImageSprite : MonoBehaviour {
		
		public enum LanguageType
		{
			English,
			Japanese,
			Chinese,
			
		}
		[SerializeField]	private LanguageType language;
		
		public Sprite setSprite;
		
		// Use this for initialization
		void Awake () {

		bool isChange = false;
			
		if( language == LanguageType.English )
		{
			if( Application.systemLanguage == SystemLanguage.English )
			{
				isChange = true;
			}
		}
		else if( language == LanguageType.Japanese )
		{
			if( Application.systemLanguage == SystemLanguage.Japanese )
			{
				isChange = true;
			}
		}
		else if( language == LanguageType.Chinese )
		{
			// Only Simplified Chinese counts; other Chinese variants leave the sprite as is.
			if( Application.systemLanguage == SystemLanguage.ChineseSimplified )
			{
				isChange = true;
			}
		}
			
		if( isChange )
		{
				// Requires a UI Image on the same object, because a missing one makes this
				// assignment throw.
				gameObject.GetComponent<UnityEngine.UI.Image>().sprite = setSprite;
				
			}
			
			
			// Drops this component's reference to the sprite before it is removed.
			setSprite = null;
			
			Destroy(this);
			
		}

		

	}
}
