/*
 * Chooses, once at construction, the state machine factory for a GUI workflow from the
 * communication type, the kind of execution and the device configuration mode, then forwards
 * GetStateMachine and ModifyStateMachine to it. For example, Nfc with FeatureSettings and
 * DaisyChainless gets FeatureFileStateMachineFactory, while Nfc outside FeatureSettings gets
 * WorkflowStateMachineFactory3. Dali and Nfc each pick one factory for FeatureSettings and another
 * for every other mode.
 */
using ActivitiesExecutor;
using CommLayerInterface;
using DevLayer.Activity;
using System;
using StateMachineHandler;
using WorkflowActivities;
using WorkflowActivities.Storage;

namespace StateMachineHandler.WorkflowGuiStateMachineFactories
{
    public class WorkflowStateMachineFactory
    {
        private readonly IAbstractStateMachineFactory _currentStateMachineFactory;

        public WorkflowStateMachineFactory(CommType commType, ExecutionDone executionDone, DeviceConfigurationMode deviceConfigurationMode)
        {
            // Checked before the interface switch so this case takes priority for Dali and Nfc;
            // Calnorex is excluded because it always gets its own factory below.
            if ((executionDone == ExecutionDone.DaisyChainless || executionDone == ExecutionDone.FullAssignmentLite)
                && deviceConfigurationMode == DeviceConfigurationMode.FeatureSettings
                && commType != CommType.Calnorex)
            {
                _currentStateMachineFactory = new FeatureFileStateMachineFactory();
                return;
            }
            // Calnorex ignores the mode and the execution kind.
            if (commType == CommType.Calnorex)
            {
                _currentStateMachineFactory = new WorkflowStateMachineFactory2();
                return;
            }

            switch (commType)
            {
                case CommType.Dali:
                    // Reaching this point with FeatureSettings means the execution kind was
                    // neither DaisyChainless nor FullAssignmentLite.
                    if (deviceConfigurationMode == DeviceConfigurationMode.FeatureSettings)
                    {
                        _currentStateMachineFactory = new DeviceConfigurationModifier();
                    }
                    else
                    {
                        // The global:: prefix names the top-level class of the same name; without
                        // it, the name would resolve to this enclosing class.
                        _currentStateMachineFactory = new global::WorkflowStateMachineFactory();
                    }
                    break;
                case CommType.Nfc:
                    if (deviceConfigurationMode == DeviceConfigurationMode.FeatureSettings)
                    {
                        _currentStateMachineFactory = new ConfigurationModeModifier();
                    }
                    else
                    {
                        _currentStateMachineFactory = new WorkflowStateMachineFactory3();
                    }
                    break;
                // Any interface other than Dali, Nfc or Calnorex is rejected here, at
                // construction, not later when a machine is requested.
                default:
                    throw new ArgumentOutOfRangeException(Strings.ux, Strings.LocalizedText);
            }
        }

        /// <summary>
        /// Forwards unchanged to the factory fixed in the constructor; the arguments here play no
        /// part in choosing it.
        /// </summary>
        public StateMachine GetStateMachine(WorkflowStorage workflowStorage, bool waitForUserInput, bool ignoreWarnings)
        {
            return _currentStateMachineFactory.GetStateMachine(workflowStorage, waitForUserInput, ignoreWarnings);
        }

        public void ModifyStateMachine(StateMachine stateMachine, WorkflowStorage workflowStorage, bool waitForUserInput)
        {
            _currentStateMachineFactory.ModifyStateMachine(stateMachine, workflowStorage, waitForUserInput);
        }
    }
}
