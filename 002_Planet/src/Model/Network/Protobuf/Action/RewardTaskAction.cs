/*
 * Builds a claim for the reward of one payable task type and stores it in the reward-task slot of
 * Msg. It is allowed in the main menu or on the map, and it is logged.
 */
using Planet.Enums;
using protocol;

namespace Planet.Model.Network.Protobuf.Action
{
	internal class RewardTaskAction : ProtoAction
	{
		//===========================  PUBLIC METHODS AND FUNCTIONS  ==========================

		public RewardTaskAction(pPayableTaskType type)
		{
			var rewardTaskAction = new pRewardTaskAction
			{
				task_type = type
			};

			Msg.reward_task_action = rewardTaskAction;
		}

		public override string ToString()
		{
			// Prints the message followed by the name of the task type enum value.
			return string.Format("{0}: task_type:{1}]", ProtoMessage,
					   Msg.reward_task_action.task_type);
		}

		/*
        ==============================
        ||		PUBLIC INTERFACE	||
        ==============================
        */
		public override pMessage.Type ProtoActionType
		{
			get { return pMessage.Type.REWARD_TASK_ACTION; }
		}

		protected override ProtoBuf.IExtensible ProtoMessage
		{
			get { return Msg.reward_task_action; }
		}

		public override ApplicationState RequiredApplicationState
		{
			get { return ApplicationState.MainMenu | ApplicationState.OnMap; }
		}

		public override bool Logging
		{
			get
			{
				return true;
			}
		}
	}
}
