/// <summary>
///     The project's button with an icon sprite (the child named Icon). SetIconSprite changes the icon; Reset brings
///     back the icon it had before.
/// </summary>
public class UIIconButton : UIButtonAdv
{
    private UISprite _icon;
    private string _originalIconSprite;

    public UISprite Icon
    {
        get
        {
            if (_icon == null)
            {
                var child = transform.Find("Icon");
                _icon = child != null ? child.GetComponent<UISprite>() : null;
            }
            return _icon;
        }
    }

    public void SetIconSprite(string spriteName)
    {
        if (Icon == null)
        {
            return;
        }
        if (_originalIconSprite == null)
        {
            _originalIconSprite = Icon.spriteName;
        }
        Icon.spriteName = spriteName;
    }

    public void Reset()
    {
        if (Icon != null && _originalIconSprite != null)
        {
            Icon.spriteName = _originalIconSprite;
        }
    }
}
