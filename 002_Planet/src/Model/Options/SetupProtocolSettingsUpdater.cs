/*
 * Applies a freshly received pProtocolSettings message by forwarding it to the settings object
 * given at construction. Subclasses override Update to change the message before it is applied.
 */
using Planet.Tools;
using protocol;
using UnityEngine;

namespace Planet.Model.Options {
    public class SetupProtocolSettingsUpdater : ISetupProtocolSettingsUpdater {

        public SetupProtocolSettingsUpdater(IInitializableSetupProtocolSettings protocolSettings) {
            ProtocolSettings = protocolSettings;
        }

        public IInitializableSetupProtocolSettings ProtocolSettings { get; private set; }

        /// <summary>
        /// Initialize server settings
        /// </summary>
        public virtual void Update(pProtocolSettings protocolSettings) {
                // Every call runs a full Initialize, so all settings are overwritten from this
                // message.
                ProtocolSettings.Initialize(protocolSettings);
        }

        public override string ToString() {
            return "Multiplayer protocol settings updater";
        }
    }
}
