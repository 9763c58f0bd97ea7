/*
 * Keeps a TMP text set to the library's string for textType. Start subscribes to language changes
 * and applies the current text at once, and OnDestroy unsubscribes so the library stops calling
 * back into a destroyed component.
 */
using UnityEngine;
using TMPro;

public class LocalizedText : MonoBehaviour, IInjectableObject 
{
    [Inject]
    public ITextLibrary InjectTextLibrary { set => textLibrary = value; }
    private ITextLibrary textLibrary;

    [SerializeField] private TMP_Text text;
    [SerializeField] private TextType textType;

    private void Start()
    {
        textLibrary.SubscribeToLanguageChange(OnLanguageChanged);
        OnLanguageChanged();
    }

    private void OnDestroy()
    {
        textLibrary.UnsubscribeFromLanguageChange(OnLanguageChanged);
    }

    private void OnLanguageChanged()
    {
        text.text = textLibrary.GetText(textType);
    }
}
