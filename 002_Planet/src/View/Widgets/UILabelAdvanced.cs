/// <summary>
///     The project's NGUI label: it scales its own font size when the font changes (SetFontScale), and can refuse font
///     changes altogether (SupportsFontChange).
/// </summary>
public class UILabelAdvanced : UILabel
{
    public bool SupportsFontChange = true;

    private int _originalFontSize = -1;

    /// <summary>
    ///     The scale applies to the size the label had before the first scaling.
    /// </summary>
    public void SetFontScale(float scale)
    {
        if (_originalFontSize < 0)
        {
            _originalFontSize = fontSize;
        }
        fontSize = (int) (_originalFontSize * scale);
    }
}
