/*
 * Renders one chat message bubble as a list item whose bool value picks its background color and
 * which side it sits on. Its size comes from the label plus the background's anchor offsets. When
 * its value differs from the previous item's value, it adds an extra vertical gap and records that
 * gap in Offset, so the list can include it in its height sum.
 */
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.View.Game;
using Planet.View.Game.Shared;
using Planet.View.Game.Shared.ListItem;
using UnityEngine;
using Zenjector;
using Zenjector.Impl;
using Zenjector.Interface;
using Zenjector.Module;

namespace Planet.View.Friendship.FriendshipChatItem
{
  internal class FriendshipChatItem : ListItem, IFriendshipChatItem
  {
    public FriendshipChatItem([Resource("Prefabs/View/Friendship/FriendshipChatItem")] TestableGameObject obj, [Resource("Fonts/TTF/Arial")] Font unityFont, [Resource("Fonts/MolotFont")] UIFont nguiFont, ILocalizationService localizationService) :
      base(obj, unityFont, nguiFont, localizationService)
    {
      // Recolors background and label only when Constants.IsAlternativeDesign is set.
      ChangeInterfaceDesign();
    }

    private void ChangeInterfaceDesign()
    {
      if (!Planet.Enums.Constants.IsAlternativeDesign) return;

      Background.color = new Color32(100, 210, 238, 255);
      Label.color = new Color32(0, 0, 0, 180);
    }

    [Specify("Background")]
    protected override UIWidget Background { get; set;  }

    [Specify("Background")]
    protected override UIDragScrollView UIDragScrollView { get; set; }

    public int Offset { get; private set; }

    public override int Height
    {
      // Printed label height plus the top anchor offset and the size of the bottom offset; Abs
      // lets a negative bottom offset still add height.
      get { return (int)(Label.printedSize.y + Background.topAnchor.absolute + Mathf.Abs(Background.bottomAnchor.absolute)); }
    }

    public override int Width
    {
      get
      {
        // Width mirrors Height horizontally: label width plus the left offset's size and the right
        // offset.
        return Mathf.Abs(Background.leftAnchor.absolute) + Background.rightAnchor.absolute + Label.width;
      }
    }

    public override void Initialize(ITransform parent, string name, string text, object value, FontType fontType, UIScrollView uiScrollView, int itemsWidth = int.MinValue)
    {
      // value must be a boxed bool, since the cast throws for anything else; true picks the first
      // color and false the second.
      Background.GetComponent<UISprite>().color = (bool)value ? new Color(125 / 255.0f, 163 / 255.0f, 201 / 255.0f) : new Color(205 / 255.0f, 217 / 255.0f, 225 / 255.0f);
      // Pooled items are reused, so a gap left over from an earlier use is cleared here.
      Offset = 0;

      base.Initialize(parent, name, text, value, fontType, uiScrollView, itemsWidth);
    }

    public override void SetWidth(int itemsWidth)
    {
      // Example: itemsWidth 400, a left anchor of -10 and a right anchor of 10 leave 380, so the
      // label gets (int)(380 * 0.9) = 342.
      itemsWidth -= Mathf.Abs(Background.leftAnchor.absolute) + Background.rightAnchor.absolute;
      Label.width = (int)(itemsWidth * 0.9f);
    }

    protected override int GetVerticalOffset(IListItem lastItem)
    {
      int offset = base.GetVerticalOffset(lastItem);

      var isMyMessage = this.GetValue<bool>();
      // There is no extra gap for the first item (lastItem null) or when two consecutive messages
      // share the same value.
      if (lastItem != null && isMyMessage != lastItem.GetValue<bool>())
      {
        Offset = Tools.Tools.SmallMargin;
        offset += Offset;
      }

      return offset;
    }
  }
}
