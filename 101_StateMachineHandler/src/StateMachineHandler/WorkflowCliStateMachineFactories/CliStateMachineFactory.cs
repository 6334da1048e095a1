/*
 * Picks, once at construction, which state machine factory serves a command-line run, based on the
 * WorkflowStorage flags, and forwards both GetStateMachine and ModifyStateMachine to it.
 * IdentifyOnly takes priority over everything else. Dali splits on whether a scheduler file
 * location is given, Nfc has its own factory, and any other communication type throws.
 */
using ActivitiesExecutor;
using CommLayerInterface;
using DevLayer.Activity;
using StateMachineHandler;
using StateMachineHandler.WorkflowCliStateMachineFactories;
using System.ComponentModel;
using WorkflowActivities;
using WorkflowActivities.Storage;

namespace StateMachineHandler.WorkflowCliStateMachineFactories
{
    public class CliStateMachineFactory
    {
        private readonly IAbstractStateMachineFactory _currentStateMachineFactory;

        public CliStateMachineFactory(WorkflowStorage workflowStorage)
        {
            // Because this returns before the switch, an identify-only run never throws for an
            // unsupported communication type.
            if (workflowStorage.IdentifyOnly)
            {
                _currentStateMachineFactory = new IdentifyOnlyStateMachineFactory();
                return;
            }

            switch (workflowStorage.CommunicationType)
            {
                case CommType.Dali:
                    // A null or empty location means a plain Dali run; any other string selects
                    // the schedule machine, without checking the path here.
                    if (string.IsNullOrEmpty(workflowStorage.SchedulerFileLocation))
                    {
                        _currentStateMachineFactory = new DaliCliStateMachineFactory();
                    }
                    else
                    {
                        _currentStateMachineFactory = new ScheduleStateMachineFactory();
                    }
                    break;
                case CommType.Nfc:
                    _currentStateMachineFactory = new NfcCliStateMachineFactory();
                    break;
                default:
                    throw new InvalidEnumArgumentException(Strings.LocalizedText, (int)workflowStorage.CommunicationType, typeof(CommType));
            }
        }

        /// <summary>
        /// The storage passed here does not change which factory was chosen; that stays as the
        /// constructor set it.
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
