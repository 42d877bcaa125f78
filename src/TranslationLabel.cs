/*
 * Sets the attached Text once at Start to the translation looked up by TranslationKey.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class TranslationLabel : MonoBehaviour {
	public string TranslationKey = string.Empty;

	void Start () {
		this.GetComponent<Text>().text = Translations.GetTranslationByKey(TranslationKey);
	}

	void Update () {
		
	}
}
