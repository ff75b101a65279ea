/*
 * Shows a chat as a bottom-anchored scrolling list of message items. When the chat is empty, it
 * shows a status label plus instruction buttons chosen by the selected user's friendship status.
 * SetModel resets the running height and the pivot before the base list takes the model. Each
 * CreateItem adds the new item's height, and once the content fills the background the pivot moves
 * from BottomLeft to Bottom. The mark and cross buttons raise InstructionButtonClicked with true
 * or false.
 */
using System;
using System.Linq;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Model.View.Friendship;
using Planet.Tools;
using Planet.Tools.Extensions;
using Planet.Tools.NGUIExtensions;
using Planet.View.Factory.FriendshipChatItemFactory;
using Planet.View.Friendship.FriendshipChatItem;
using Planet.View.Game.Windows.ListWindows.ItemsList;
using UnityEngine;
using Constants = Planet.Enums.Constants;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.Friendship.FriendshipChatItemsList
{
  internal class FriendshipChatItemsList : ItemsList<IFriendshipChatItem, IFriendshipChatListViewModel>, IFriendshipChatItemsList
  {
    public FriendshipChatItemsList(Zenjector.TestableGameObject obj, IFriendshipChatItemFactory listItemFactory, ITestableGameObjectEventService testableGameObjectEventService) :
      base(obj, listItemFactory, testableGameObjectEventService)
    {
      _markButton.Clicked += MarkButtonOnClicked;
      _crossButton.Clicked += CrossButtonOnClicked;
    }

    [Specify("Instructions/CrossButton")]
    private UIButtonAdv _crossButton;

    [Specify("Label")] private UILabel _label;

    [Specify("Instructions/MarkButton")]
    private UIButtonAdv _markButton;

    [Specify("Instructions/MarkButton/Icon")]
    private UISprite _markIcon;

    [Specify("Instructions/MarkButton/Outline")]
    private UISprite _markOutline;

    private int _totalHeight;

    protected override int DefaultSkipCount
    {
      // One step per 25 items, rounded up: 60 items give 3, 25 give 1 and an empty model gives 0.
      get { return Mathf.CeilToInt(Model.Items.Count / 25f); }
    }

    private readonly Color _checkIconGradientBottomColor = new Color(0.0f, 0.565f, 0.051f);

    private readonly Color _checkIconGradientTopColor = new Color(0.161f, 0.929f, 0.184f);

    private readonly Color _questionMarkIconGradientBottomColor = new Color(1.0f, 0.741f, 0.0f);

    private readonly Color _questionMarkIconGradientTopColor = new Color(1.0f, 0.988f, 0.0f);

    public event Action<bool> InstructionButtonClicked;

    public void AddLastChatMessage()
    {
      // When Remainder is 0 and SkipCount is at least 3, the list scrolls to the bottom. Otherwise
      // it resets the model and appends only the model's last item, and Items.Last() throws if the
      // model is empty.
      if (Remainder == 0 && SkipCount - 2 > 0)
      {
        ScrollToBottom();
      }
      else
      {
        Model.Reset();
        AddBottomItems(new[] { Model.Items.Last() });
        ResetPosition();
      }

      CalculateParameters(true);

      // Once a message has been added, any empty-chat text is removed.
      _label.text = string.Empty;
    }

    public void DisableInstructions()
    {
      SetInstructionsText(null);
    }

    public void SetModel(IFriendshipChatListViewModel viewModel, bool resetPosition = true, bool chatEnabled = false)
    {
      // The height tally and the pivot start over for each model, so an earlier chat's size does
      // not affect when the pivot switches.
      _totalHeight = 0;
      ScrollView.contentPivot = UIWidget.Pivot.BottomLeft;

      // With no messages, the label and buttons depend on status. Approved shows an empty-chat or
      // chat-disabled text. Pending shows the mark button with the question icon, and None shows
      // it with the check icon. With no selected user, a select-friend text is shown.
      if (viewModel.Items.Count == 0)
      {
        if (viewModel.SelectedUserStatus != null)
        {
          switch (viewModel.SelectedUserStatus.Value)
          {
            case FriendshipStatus.Approved:
              _label.text = chatEnabled ? LangResources.Friendship.ChatIsEmpty : LangResources.Friendship.ChatDisabled;
              SetInstructionsText(null);
              break;

            case FriendshipStatus.Pending:
              SetInstructionsText(LangResources.Friendship.ApproveInfo, true);
              _label.text = string.Empty;
              break;

            case FriendshipStatus.None:
              SetInstructionsText(LangResources.Friendship.RequestInfo);
              _label.text = string.Empty;
              break;

            // Any other status value throws ArgumentOutOfRangeException.
            default:
              throw new ArgumentOutOfRangeException();
          }
        }
        else
        {
          _label.text = chatEnabled ? LangResources.Friendship.SelectFriend : LangResources.Friendship.SelectFriendParentalControl;
          SetInstructionsText(null);
        }
      }
      else
      {
        _label.text = string.Empty;
        SetInstructionsText(null);
      }

      base.SetModel(viewModel, resetPosition);
    }

    public override void ResetModel()
    {
      // Only the height tally is reset here; the pivot keeps its current value until the next
      // SetModel.
      _totalHeight = 0;

      base.ResetModel();
    }

    #region callbacks

    private void CrossButtonOnClicked()
    {
      OnInstructionButtonClicked(false);
    }

    private void MarkButtonOnClicked()
    {
      OnInstructionButtonClicked(true);
    }

    #endregion

    protected override IFriendshipChatItem CreateItem(Couple<string, object> item, bool putToTop)
    {
      IFriendshipChatItem listItem = base.CreateItem(item, putToTop);

      // Offset is included so that the gaps between senders count towards the filled height.
      _totalHeight += listItem.Height + listItem.Offset;

      // The switch happens once per model, because after the pivot becomes Bottom this check stays
      // false until SetModel restores BottomLeft.
      if (ScrollView.contentPivot == UIWidget.Pivot.BottomLeft && _totalHeight >= Background.height)
      {
        ScrollView.contentPivot = UIWidget.Pivot.Bottom;
      }

      return listItem;
    }

    protected override void SetItemLocalPosition(IFriendshipChatItem listItem)
    {
      // Example: ItemsWidth 400, item width 300 and scrollbar width 20 give x 50 for a true value,
      // and -(50 + 10) = -60 for a false one.
      var x = (ItemsWidth - listItem.Width) * 0.5f;
      if (listItem.GetValue<bool>() == false)
      {
        x = -(x + ScrollbarWidth * 0.5f);
      }

      listItem.SetLocalPosition(x);
    }

    private void OnInstructionButtonClicked(bool isMarkButton)
    {
      // Copying the handler first keeps the null check and the call on the same delegate if a
      // subscriber leaves in between.
      var handler = InstructionButtonClicked;
      if (handler != null) handler(isMarkButton);
    }

    private void SetInstructionsText(string markText, bool isQuestionMarkIcon = false, string crossText = null)
    {
      // Each button is enabled only when its text is non-empty; crossText defaults to null, which
      // disables the cross button.
      _markButton.Enabled = !string.IsNullOrEmpty(markText);
      _markButton.Label.text = markText;
      _crossButton.Enabled = !string.IsNullOrEmpty(crossText);
      _crossButton.Label.text = crossText;

      // The question icon hides the outline and the check icon shows it, so every call sets the
      // outline state.
      if (isQuestionMarkIcon)
      {
        _markIcon.spriteName = "Friendship/QuestionMark";
        _markIcon.gradientTop = _questionMarkIconGradientTopColor;
        _markIcon.gradientBottom = _questionMarkIconGradientBottomColor;
        _markOutline.gameObject.SetActive(false);
      }
      else
      {
        _markIcon.spriteName = "Friendship/Mark";
        _markIcon.gradientTop = _checkIconGradientTopColor;
        _markIcon.gradientBottom = _checkIconGradientBottomColor;
        _markOutline.gameObject.SetActive(true);
      }
    }
  }
}
