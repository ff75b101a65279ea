/*
 * Dialog window showing one achievement in a mode picked by AchievementDetailsType.
 */
using Planet.Model.Achievement;
using Planet.View.Shared.Windows.DialogWindow;

namespace Planet.View.Game.Windows.Achievements
{
   /// <summary>
   /// Mode passed together with the achievement to SetParameters.
   /// </summary>
   public enum AchievementDetailsType
   {
      Complete,
      Details
   }

   public interface IAchievementDetailsWindowView : IDialogWindowView
   {
      void SetParameters(IAchievement achievement, AchievementDetailsType type);
   }
}
