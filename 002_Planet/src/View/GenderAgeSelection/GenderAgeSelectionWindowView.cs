/*
 * Shows a modal dialog asking for an age range and a gender. The age drop-down lists a fixed map
 * from key to localized range text, and a pick stores the parsed key in _selectedAge. On close the
 * dialog reads the two gender toggles and raises Closed with the age and gender, where age is -1
 * if nothing valid was chosen. Each localization refresh rebuilds the drop-down and resets the age
 * selection.
 */
using System.Collections.Generic;
using Planet.Enums;
using Planet.Enums.View;
using Planet.Service.Localization;
using Planet.View.Factory;
using Planet.View.Shared.DropDown;
using Planet.View.Shared.DropDown.DropDownItem;
using Planet.View.Shared.Windows.DialogWindow;
using Planet.View.UIRootInheritor;
using Zenjector;
using Zenjector.Impl;

namespace Planet.View.GenderAgeSelection
{
    internal class GenderAgeSelectionWindowView : DialogWindowView, IGenderAgeSelectionWindowView
    {
        public GenderAgeSelectionWindowView([Zenjector.Module.Resource("Prefabs/View/GenderAgeSelection", ScenePath = "UIRoot/ModalWindowsPanel")]TestableGameObject obj, IUIRootInheritor inheritor, IPoolableFactory<IStringDropDownItem> dropDownItemFactory, ILocalizationService localizationService)
            : base(obj, inheritor, localizationService)
        {
            // Each key is the number reported through Closed when its range is picked; for
            // example, choosing the 10 to 12 range reports 12.
            _ageValues = new Dictionary<string, string>
            {
                {"5", LangResources.Options.AgeLess6},
                {"9", LangResources.Options.Age6To9},
                {"12", LangResources.Options.Age10To12},
                {"17", LangResources.Options.Age13To17},
                {"24", LangResources.Options.Age18To24},
                {"34", LangResources.Options.Age25To34},
                {"36", LangResources.Options.Age35More}
            };

            _selectedAge = -1;
            _dropDownItemFactory = dropDownItemFactory;

            _dropDown.Clicked += DropDownOnClicked;
            // The dialog cannot be dismissed by clicking outside it.
            CloseByOutsideClick = false;
        }

        [Specify("AgeDropDown", CreateIfMissing = true)]
        private ArrowDropDown<string> _dropDown;

        [Specify("Gender/GenderFemaleToggle/Label")]
        private readonly UILabel _genderFemaleLabel;

        [Specify("Gender/GenderFemaleToggle")]
        private readonly UIToggle _genderFemaleToggle;

        [Specify("Gender/GenderLabel")]
        private readonly UILabel _genderLabel;

        [Specify("Gender/GenderMaleToggle/Label")]
        private readonly UILabel _genderMaleLabel;

        [Specify("Gender/GenderMaleToggle")]
        private readonly UIToggle _genderMaleToggle;

        private readonly Dictionary<string, string> _ageValues;

        private readonly IPoolableFactory<IStringDropDownItem> _dropDownItemFactory;

        private int _selectedAge;

        public event System.Action<int, Gender> Closed;

        public override void Show()
        {
            SetParameters(LangResources.Messages.AgeAndGender, string.Empty, LangResources.Windows.Skip, LangResources.Windows.Ok);
            base.Show();
        }

        private void DropDownOnClicked(string value)
        {
            // A key that does not parse gives -1; the value must be a key of _ageValues, or the
            // label lookup below throws.
            if (!int.TryParse(value, out _selectedAge))
            {
                _selectedAge = -1;
            }
            _dropDown.Update(value, _ageValues[value]);
        }

        protected override void OnClosed(WindowButtonType result)
        {
            // If male is checked it wins; if neither toggle is on, the gender is NotSpecified.
            var gender = Gender.NotSpecified;
            if (_genderMaleToggle.value)
            {
                gender = Gender.Male;
            }
            else if (_genderFemaleToggle.value)
            {
                gender = Gender.Female;
            }

            // The result is never checked, so Skip and Ok both report the current choices, after
            // the window has closed.
            Close();

            if (Closed != null)
            {
                Closed(_selectedAge, gender);
            }
        }

        protected override void UpdateLocalization()
        {
            WindowLabel.text = LangResources.Messages.AgeAndGender;
            _genderLabel.text = LangResources.Messages.GenderSelectionMessage;
            _genderMaleLabel.text = LangResources.Windows.Male;
            _genderFemaleLabel.text = LangResources.Windows.Female;

            RefreshDropDownItems();
        }

        private void RefreshDropDownItems()
        {
            // Rebuilding drops the earlier choice, which matches the "-1" placeholder shown at the
            // end.
            _selectedAge = -1;
            var items = new List<IDropDownItem<string>>();
            // Pooled items go back to the factory before new ones are made, so repeated refreshes
            // reuse items instead of piling them up.
            _dropDownItemFactory.PutAll();
            foreach (var age in _ageValues.Keys)
            {
                var item = _dropDownItemFactory.Create();
                item.Initialize(_dropDown.ItemsTransform, age, _ageValues[age]);
                items.Add(item);
            }
            _dropDown.Initialize(items, UIPopupList.Position.Below);
            _dropDown.Update("-1", LangResources.Messages.AgeSelectionMessage);
        }
    }
}
