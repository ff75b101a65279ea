/*
 * Tutorial step that completes when the client sends a put-block action for a given block type. It
 * watches the Sent event of the local action service, which it reaches by casting the injected
 * IProcessActionService, so the service passed in must implement ILocalProcessActionService or the
 * constructor throws InvalidCastException.
 */
using Planet.Enums;
using Planet.Model.Map.Block;
using Planet.Model.Network.Protobuf.Elements;
using Planet.Service.Network;
using Planet.Service.Tutorial;
using protocol;

namespace Planet.Model.Tutorial
{
    public class PutBlockTutorialGoal : TutorialGoal
    {
        private readonly IBlockSet _blockSet;
        private ILocalProcessActionService _processActionService;

        public int BlockId { get; private set; }
        public override string Description => string.Format(LangResources.Tutorial.Put, _blockSet[BlockId].GetName());
        public override TutorialGoalType Type => TutorialGoalType.PutBlock;

        public PutBlockTutorialGoal(IProcessActionService processActionService, IBlockSet blockSet, int blockId)
        {
            _processActionService = (ILocalProcessActionService)processActionService;
            _blockSet = blockSet;
            BlockId = blockId;
        }

        private void TutorialProcessActionServiceOnSent(ProtoAction protoAction)
        {
            // Only PUT_BLOCK_ACTION messages are inspected; the block type is extracted from the
            // action's block_tdl and compared with BlockId.
            if(protoAction.ProtoActionType == pMessage.Type.PUT_BLOCK_ACTION)
            {
                if(TDLBlockParser.ExtractType(protoAction.Msg.put_block_action.block_tdl) == BlockId)
                    CompleteGoal();
            }
        }

        public override void Activate()
        {
            _processActionService.Sent += TutorialProcessActionServiceOnSent;
        }

        /// <summary>
        /// base.Destroy runs CompleteGoal, which unsubscribes through _processActionService, so the
        /// field is cleared only afterwards; clearing it first would throw a
        /// NullReferenceException.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
            _processActionService = null;
        }

        protected override void CompleteGoal(bool autoComplete = false)
        {
            base.CompleteGoal(autoComplete);
            _processActionService.Sent -= TutorialProcessActionServiceOnSent;
        }
    }
}
