/*
 * Builds the DALI communication stack. It first registers a set of embedded assemblies for dynamic
 * loading, then wires four layer objects that share a single initializer list.
 * CreateDaliCommHandler wraps the resulting module in a CommissioningService together with the
 * MemoryBanksDatabaseHandler singleton.
 */
using CommLayerInterface;
using DaliCommunicationModule;
using DatabaseHandler;
using System;
using System.Collections.Generic;
using System.Reflection;
using Utility;

namespace DaliCommunicationModule
{
    public static class DaliCommunicationFactory
    {
        #region Private Fields

        /// <summary>
        /// A static list that is only ever appended to: each LoadEmbeddedDlls call adds the same
        /// nine names again, so it holds repeats after a second module is created.
        /// </summary>
        private static readonly List<String> _neededDlls = new List<String>();

        #endregion Private Fields

        #region Public Methods

        public static IDaliCommunicationModule CreateDaliCommunicationModule()
        {
            // Runs before any layer object is constructed, so the assemblies are registered before
            // the stack is built.
            LoadEmbeddedDlls();
            return CreateRealCommunicationModule();
        }

        public static ICommHandler CreateDaliCommHandler()
        {
            ICommHandler daliHandler = new CommissioningService(MemoryBanksDatabaseHandler.Instance, CreateDaliCommunicationModule());
            return daliHandler;
        }

        public static void LoadEmbeddedDlls()
        {
            _neededDlls.Add(EmbeddedCodeLoader.LookupString(15619));
            _neededDlls.Add(EmbeddedCodeLoader.LookupString(15638));
            _neededDlls.Add(EmbeddedCodeLoader.LookupString(15730));
            _neededDlls.Add(EmbeddedCodeLoader.LookupString(15706));
            _neededDlls.Add(EmbeddedCodeLoader.LookupString(16006));
            _neededDlls.Add(EmbeddedCodeLoader.LookupString(16008));
            _neededDlls.Add(EmbeddedCodeLoader.LookupString(16051));
            _neededDlls.Add(EmbeddedCodeLoader.LookupString(15716));
            _neededDlls.Add(EmbeddedCodeLoader.LookupString(15690));

            // Passes the executing assembly, the accumulated names and one more looked-up string
            // to AssemblyLoading, which does the actual registration.
            AssemblyLoading.EnableDynamicLoadingForDlls(Assembly.GetExecutingAssembly(), _neededDlls, EmbeddedCodeLoader.LookupString(16102));
        }

        #endregion Public Methods

        #region Private Methods

        private static IDaliCommunicationModule CreateRealCommunicationModule()
        {
            // This one list, holding a single DaliController, is shared by all four layer objects,
            // so they all work through the same controller.
            List<DaliCommLayerBase> initializers = new List<DaliCommLayerBase>() { new DaliController() };

            CommandSender communicationInterface = new DaliFrameBuilder(initializers);

            DaliDeviceBase initHandler = new DaliMemoryAccessor(initializers);

            // The memory-bank reader gets both the shared list and the memory accessor built just
            // above.
            DaliMemoryBankReader addressing = new DaliMemoryBankReader(initializers, initHandler);

            IDaliCommunicationModule result = new DaliCommunication(initializers, communicationInterface, initHandler, addressing);

            return result;
        }

        #endregion Private Methods
    }
}
