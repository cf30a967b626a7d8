/*
 * On awake, replaces the text of this object's UI Text with setText when the system language
 * matches the chosen language. It then clears the string and destroys itself, so the replacement
 * runs once at load.
 */
using UnityEngine;

namespace autoRun
{
	public class AutoLocalizeUIText : MonoBehaviour {

		public enum LanguageType
		{
			English,
			Japanese,
			Chinese,
			
		}
		public LanguageType language;
		
		public string setText;
		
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
				// Only Simplified Chinese matches; Traditional Chinese keeps the original text.
				if( Application.systemLanguage == SystemLanguage.ChineseSimplified )
				{
					isChange = true;
				}
			}
			
			if( isChange )
			{
				// Requires a UI Text on the same object, because without one this line throws.
				gameObject.GetComponent<UnityEngine.UI.Text>().text = setText;
				
			}
			
			setText = null;
			Destroy(this);
			
		}

		

	}
}
