/*
 * Unity component that builds a lookup of German and English text blocks by type at Start, returns
 * the text for the selected language, and notifies subscribers when the language changes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class TextLibrary : MonoBehaviour, ITextLibrary
{
    [SerializeField]
    private TextBlock[] definitions = null;

    [SerializeField]
    private Language language = Language.English;

    private Dictionary<TextType, TextBlock> texts;

    [Serializable]
    public class TextBlock 
    {
        public TextType Type;
        [TextArea(0, 10)]
        public string GermanText;
        [TextArea(0, 10)]
        public string EnglishText;
    }

    /// <summary>
    /// GetText depends on this having run; when a type is defined twice, only the first block is
    /// kept and a warning is logged.
    /// </summary>
    void Start()
    {
        texts = new Dictionary<TextType, TextBlock>(definitions.Length);
        foreach (TextBlock block in definitions)
        {
            if(!texts.ContainsKey(block.Type))
                texts.Add(block.Type, block);
            else Debug.LogWarning("Duplicated definition for Type: " + block.Type);

        }
    }

    private event Action LanguageChange;


    public void ChangeLanguageTo(Language l)
    {
        this.language = l;

        LanguageChange?.Invoke();
    }

    public string GetText(TextType type) 
    {
        // Any language other than Deutsch gets the English text.
        if (texts.ContainsKey(type))
            return language == Language.Deutsch ? texts[type].GermanText : texts[type].EnglishText;
        Debug.LogWarning("Undefined text for: " + type);
        // A type with no definition yields an empty string instead of throwing.
        return "";
    }
    public void SubscribeToLanguageChange(Action action) { LanguageChange += action; }
    public void UnsubscribeFromLanguageChange(Action action) { LanguageChange -= action; }
    public Language GetLanguage() { return language; }
}
