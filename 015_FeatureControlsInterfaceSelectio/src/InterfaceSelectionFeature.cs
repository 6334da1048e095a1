/*
 * Reads and writes which control interfaces are enabled on a network node, using one enable byte
 * per interface in that interface's memory bank. RefreshInterfaceStates queues ReadAllNeeded,
 * whose responses arrive in OnInterfaceStateResponse and collect enabled interfaces in
 * _enabledInterfaces; once the last expected response is handled, one row per enabled interface is
 * added to the SelectedInterface feature data. ApplyInterfaceSelection queues two steps in order:
 * write every enable byte, then write the override settings of CodedMains and Dynadim. Dynadim's
 * override is a single bit in a shared byte, so it is read before it is rewritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureControlsInterfaceSelection;
using Utility;

internal class InterfaceSelectionFeature : ControlsInterfaceSelectionFeature
{
   #region Member variables

   // Memory bank and address for setting the default interface.
   private const ushort ZTV_MB = 25609;
   private const byte ZTV_ENABLED_ADDRESS = 6;

   /// <summary>
   /// Like ZTV above, each interface has a memory bank and the address of its one-byte enabled
   /// flag.
   /// </summary>
   private const ushort LINESWITCH_MB = 25605;
   private const byte LINESWITCH_ENABLED_ADDRESS = 13;

   private const ushort AMPDIM_MB = 25608;
   private const byte AMPDIM_ENABLED_ADDRESS = 12;

   private const ushort LUMISTEP_MB = 8704;
   private const byte LUMISTEP_ENABLED_ADDRESS = 4;

   private const ushort DYNADIM_MB = 25603;
   private const byte DYNADIM_ENABLED_ADDRESS = 4;
   /// <summary>
   /// Dynadim's override setting is bit 1 of the byte at address 7 of its bank, not a whole byte.
   /// </summary>
   private const byte DYNADIM_GENERAL_ADDRESS = 7;
   private const byte DYNADIM_OVERRIDE_BIT_ADDRESS = 1;
   /// <summary>
   /// Only these two interfaces have an override setting; ApplyOverrideInterfaceState writes it for
   /// no other interface.
   /// </summary>
   private static readonly List<Interfaces> _overrideableInterfaces = new List<Interfaces> { Interfaces.CodedMains, Interfaces.Dynadim };
   /// <summary>
   /// Holds the Dynadim byte at address 7 as last read, so WriteDynaDimOverride can change one bit
   /// and write back the rest unchanged.
   /// </summary>
   private byte _dynaDimGeneralData;

   private const ushort CODEDMAINS_MB = 9216;
   private const byte CODEDMAINS_ENABLED_ADDRESS = 4;
   /// <summary>
   /// CodedMains keeps its override in its own byte, stored inverted: 0 means override on (see
   /// WriteOverrideBit).
   /// </summary>
   private const byte CODEDMAINS_OVERRIDE_ADDRESS = 5;

   /// <summary>
   /// Filled by the Read* handlers during a refresh, and replaced with an empty list by
   /// RefreshInterfaceStates before each refresh.
   /// </summary>
   private List<Interfaces> _enabledInterfaces;
   /// <summary>
   /// Bank of the last enable read issued, or 0 when none is pending; OnInterfaceStateResponse uses
   /// it to tell when all reads are done.
   /// </summary>
   private ushort _lastEnableBank;

   internal InterfaceSelectionFeature(CommLayer.ICommunicationManager commManager) : base(commManager) { }

   #endregion

   #region Public members
#pragma warning disable CA1822
   /// <summary>
   /// Returns banks, not addresses, in a fixed order that does not depend on the input order.
   /// ReadAllNeeded issues its reads in this same order, so the last entry is the bank of the last
   /// read.
   /// </summary>
   internal List<ushort> GetInterfaceEnableAddresses(ICollection<Interfaces> availableInterfaces)
   {
      List<ushort> ret = new List<ushort>();

      if (availableInterfaces.Contains(Interfaces.CodedMains)) {
         ret.Add(CODEDMAINS_MB);
      }
      if (availableInterfaces.Contains(Interfaces.ZTV)) {
         ret.Add(ZTV_MB);
      }
      if (availableInterfaces.Contains(Interfaces.LineSwitch)) {
         ret.Add(LINESWITCH_MB);
      }
      if (availableInterfaces.Contains(Interfaces.AmpliDim)) {
         ret.Add(AMPDIM_MB);
      }
      if (availableInterfaces.Contains(Interfaces.Lumistep)) {
         ret.Add(LUMISTEP_MB);
      }
      if (availableInterfaces.Contains(Interfaces.Dynadim)) {
         ret.Add(DYNADIM_MB);
      }

      return ret;
   }
#pragma warning restore CA1822

   /// <summary>
   /// The list is reset before the read is queued so that flags from an earlier refresh are not
   /// counted again.
   /// </summary>
   internal void RefreshInterfaceStates(List<Interfaces> availableInterfaces, NetworkLayout.NetworkNode node)
   {
      _enabledInterfaces = new List<Interfaces>();

      FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();

      QueueAction(() => ReadAllNeeded(availableInterfaces, node), Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, CommLayerInterface.ReadWriteStatus.Read, node);
   }

   /// <summary>
   /// Validates before anything is cleared or queued, so an invalid call leaves the feature data
   /// unchanged.
   /// </summary>
   internal void ApplyInterfaceSelection(Interfaces selectedInterface, List<Interfaces> availableInterfaces, List<Interfaces> overrideInterfaces, NetworkLayout.NetworkNode node)
   {
      if (availableInterfaces.Count == 0) {
         throw new ArgumentException(Strings.te);
      }

      if (!availableInterfaces.Contains(selectedInterface)) {
         throw new ArgumentException(Strings.td);
      }

      FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Clear();

      // The enable bytes are written before the override settings, because the second action
      // depends on the same selection and override lists as the first.
      QueueActions(new List<Action> 
                   {
                      () => WriteInterfaceEnableStates(selectedInterface, availableInterfaces, overrideInterfaces, node),
                      () => ApplyOverrideInterfaceState(selectedInterface, availableInterfaces, overrideInterfaces, node)
                   }, Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, CommLayerInterface.ReadWriteStatus.Write, node);
   }

   protected virtual void ReadAllNeeded(List<Interfaces> availableInterfaces, NetworkLayout.NetworkNode node)
   {
      FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface]
         .Clear();
      // For example, with ZTV and Lumistep available the list is [25609, 8704], so the rows are
      // rebuilt after the Lumistep response. With nothing available, LastOrDefault gives 0, no
      // read is issued, and the Undefined row below is the only result.
      _lastEnableBank = GetInterfaceEnableAddresses(availableInterfaces).LastOrDefault();

      if (availableInterfaces.Contains(Interfaces.CodedMains)) {
         ReadMemoryBank(CODEDMAINS_MB, CODEDMAINS_ENABLED_ADDRESS, 1, OnInterfaceStateResponse, node);
      }
      if (availableInterfaces.Contains(Interfaces.ZTV)) {
         ReadMemoryBank(ZTV_MB, ZTV_ENABLED_ADDRESS, 1, OnInterfaceStateResponse, node);
      }
      if (availableInterfaces.Contains(Interfaces.LineSwitch)) {
         ReadMemoryBank(LINESWITCH_MB, LINESWITCH_ENABLED_ADDRESS, 1, OnInterfaceStateResponse, node);
      }
      if (availableInterfaces.Contains(Interfaces.AmpliDim)) {
         ReadMemoryBank(AMPDIM_MB, AMPDIM_ENABLED_ADDRESS, 1, OnInterfaceStateResponse, node);
      }
      if (availableInterfaces.Contains(Interfaces.Lumistep)) {
         ReadMemoryBank(LUMISTEP_MB, LUMISTEP_ENABLED_ADDRESS, 1, OnInterfaceStateResponse, node);
      }
      if (availableInterfaces.Contains(Interfaces.Dynadim)) {
         ReadMemoryBank(DYNADIM_MB, DYNADIM_ENABLED_ADDRESS, 1, OnInterfaceStateResponse, node);
      }
      if (!availableInterfaces.Any()) {
         AddSelectedInterfaceRow(Interfaces.Undefined);
      }
   }

   /// <summary>
   /// An interface is enabled if it is the selected one or appears in overrideInterfaces. For
   /// example, with ZTV selected, overrides {CodedMains} and available {ZTV, CodedMains, Lumistep},
   /// the writes are ZTV 1, CodedMains 1, Lumistep 0.
   /// </summary>
   protected virtual void WriteInterfaceEnableStates(Interfaces selectedInterface, ICollection<Interfaces> availableInterfaces, ICollection<Interfaces> overrideInterfaces, NetworkLayout.NetworkNode node)
   {
      FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.Values].Clear();

      foreach (var itf in availableInterfaces) {
         byte enabled = (byte)(selectedInterface == itf || overrideInterfaces.Contains(itf) ? 1 : 0);
         WriteEnabledBit(itf, enabled, node);
      }
   }

   /// <summary>
   /// The selected interface, if overrideable, gets override 1 when any override interface is given
   /// and 0 otherwise. Every other available overrideable interface gets 0, so at most the selected
   /// one keeps an override.
   /// </summary>
   protected virtual void ApplyOverrideInterfaceState(Interfaces selectedInterface, ICollection<Interfaces> availableInterfaces, ICollection<Interfaces> overrideInterfaces, NetworkLayout.NetworkNode node)
   {
      if (_overrideableInterfaces.Contains(selectedInterface)) {
         byte enabled = (byte)(overrideInterfaces.Any() ? 1 : 0);
         WriteOverrideBit(selectedInterface, enabled, node);
      }

      foreach (var itf in availableInterfaces) {
         if (itf != selectedInterface && _overrideableInterfaces.Contains(itf))
            WriteOverrideBit(itf, 0, node);
      }
   }

   /// <summary>
   /// The bank value in the message picks the handler. A bank not listed below is ignored.
   /// </summary>
   protected override void OnInterfaceStateResponse(CommLayerInterface.CommunicationMessage message)
   {
      ushort memoryBank = message.DC;
      switch (memoryBank) {
         case LUMISTEP_MB:
            ReadLumistep(message);
            break;
         case AMPDIM_MB:
            ReadAmpDim(message);
            break;
         case ZTV_MB:
            ReadZTV(message);
            break;
         case LINESWITCH_MB:
            ReadLineSwitch(message);
            break;
         case CODEDMAINS_MB:
            ReadCodedMains(message);
            break;
         case DYNADIM_MB:
            ReadDynadim(message);
            break;
      }
      // Dynadim is excluded because ReadDynadim rebuilds the rows itself. Setting the bank back to
      // 0 keeps a later response from the same bank from adding the rows a second time.
      if (memoryBank == _lastEnableBank && memoryBank != DYNADIM_MB) {
         _lastEnableBank = 0;
         ReapplyEnabledInterfaces();
      }
   }

   /// <summary>
   /// Adds one row per enabled interface. When none were enabled, a single ControlsOff row is added
   /// instead.
   /// </summary>
   protected void ReapplyEnabledInterfaces()
   {
      foreach (var itf in _enabledInterfaces) {
         AddSelectedInterfaceRow(itf);
      }
      if (_enabledInterfaces.Count == 0)
         AddSelectedInterfaceRow(Interfaces.ControlsOff);
   }

   #endregion

   #region Private methods

   /// <summary>
   /// In this handler and the four like it, a response for any other address in the bank is
   /// ignored, and only a data value of exactly 1 counts as enabled; any other value is treated as
   /// disabled.
   /// </summary>
   private void ReadLumistep(CommLayerInterface.CommunicationMessage message)
   {
      byte address = message.Addr;
      if (address != LUMISTEP_ENABLED_ADDRESS)
         return;
      if (message.Data[0] == 1)
         _enabledInterfaces.Add(Interfaces.Lumistep);
   }

   private void ReadAmpDim(CommLayerInterface.CommunicationMessage message)
   {
      byte address = message.Addr;
      if (address != AMPDIM_ENABLED_ADDRESS)
         return;
      if (message.Data[0] == 1)
         _enabledInterfaces.Add(Interfaces.AmpliDim);
   }

   private void ReadZTV(CommLayerInterface.CommunicationMessage message)
   {
      byte address = message.Addr;
      if (address != ZTV_ENABLED_ADDRESS)
         return;
      if (message.Data[0] == 1)
         _enabledInterfaces.Add(Interfaces.ZTV);
   }

   private void ReadLineSwitch(CommLayerInterface.CommunicationMessage message)
   {
      byte address = message.Addr;
      if (address != LINESWITCH_ENABLED_ADDRESS)
         return;
      if (message.Data[0] == 1)
         _enabledInterfaces.Add(Interfaces.LineSwitch);
   }

   private void ReadCodedMains(CommLayerInterface.CommunicationMessage message)
   {
      byte address = message.Addr;
      if (address != CODEDMAINS_ENABLED_ADDRESS)
         return;
      if (message.Data[0] == 1)
         _enabledInterfaces.Add(Interfaces.CodedMains);
   }

   private void ReadDynadim(CommLayerInterface.CommunicationMessage message)
   {
      byte address = message.Addr;
      // Only the enabled address is handled here; the byte at address 7 is read with its own
      // callback, ReadDynaDimGeneralResponse.
      switch (address) {
         case DYNADIM_ENABLED_ADDRESS:
            if (message.Data[0] == 1)
               _enabledInterfaces.Add(Interfaces.Dynadim);
            // The Dynadim read rebuilds the selected-interface rows, so that read must be
            // queued last. ReadAllNeeded issues it last, after every other enabled flag has landed
            // in _enabledInterfaces. If Dynadim is not available, OnInterfaceStateResponse rebuilds the
            // rows after the last enabled-flag read instead.
            ReapplyEnabledInterfaces();
            break;
      }
   }

   /// <summary>
   /// Each write is placed between an unlock and a lock of the same bank, so the bank is locked
   /// again after the write.
   /// </summary>
   private void WriteBankEnable(ushort memorybank, byte addr, byte[] data, NetworkLayout.NetworkNode node)
   {
      UnlockMemoryBank(memorybank, node);
      WriteMemoryBank(memorybank, addr, data, node);
      LockMemoryBank(memorybank, node);
   }

   private void WriteEnabledBit(Interfaces itf, byte enabled, NetworkLayout.NetworkNode node)
   {
      switch (itf) {
         case Interfaces.Lumistep: {
               ushort memorybank = LUMISTEP_MB;
               byte addr = LUMISTEP_ENABLED_ADDRESS;
               var data = new byte[1] { enabled };
               WriteBankEnable(memorybank, addr, data, node);
            }
            break;

         case Interfaces.AmpliDim: {
               ushort memorybank = AMPDIM_MB;
               byte addr = AMPDIM_ENABLED_ADDRESS;
               var data = new byte[1] { enabled };
               WriteBankEnable(memorybank, addr, data, node);
            }
            break;

         case Interfaces.ZTV: {
               ushort memorybank = ZTV_MB;
               byte addr = ZTV_ENABLED_ADDRESS;
               var data = new byte[1] { enabled };
               WriteBankEnable(memorybank, addr, data, node);
            }
            break;

         case Interfaces.LineSwitch: {
               ushort memorybank = LINESWITCH_MB;
               byte addr = LINESWITCH_ENABLED_ADDRESS;
               var data = new byte[1] { enabled };
               WriteBankEnable(memorybank, addr, data, node);
            }
            break;

         case Interfaces.CodedMains: {
               ushort memorybank = CODEDMAINS_MB;
               byte addr = CODEDMAINS_ENABLED_ADDRESS;
               var data = new byte[1] { enabled };
               WriteBankEnable(memorybank, addr, data, node);
            }
            break;
         case Interfaces.Dynadim: {
               ushort memorybank = DYNADIM_MB;
               byte addr = DYNADIM_ENABLED_ADDRESS;
               var data = new byte[1] { enabled };
               WriteBankEnable(memorybank, addr, data, node);
            }
            break;
      }
   }

   /// <summary>
   /// The Dynadim case changes one bit, so it queues a read of the byte at address 7 followed by
   /// the write. Both are added to the queue already running, keeping the read ahead of the write
   /// in the same write operation.
   /// </summary>
   private void WriteOverrideBit(Interfaces itf, byte enabled, NetworkLayout.NetworkNode node)
   {
      switch (itf) {
         case Interfaces.Dynadim: {
               var actions = new List<Action>();
               actions.Add(() => {
                  ushort memorybank = DYNADIM_MB;
                  byte addr = DYNADIM_GENERAL_ADDRESS;
                  ReadMemoryBank(memorybank, addr, 1, ReadDynaDimGeneralResponse, node);
               });
               actions.Add(() => {
                  WriteDynaDimOverride(node, enabled);
               });
               QueueActionsToExistingSubQueue(actions, Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, CommLayerInterface.ReadWriteStatus.Write, node);
            }
            break;
         case Interfaces.CodedMains: {
               ushort memorybank = CODEDMAINS_MB;
               byte addr = CODEDMAINS_OVERRIDE_ADDRESS;
               // The stored value is the inverse of the requested state: enabled 1 writes 0, and
               // enabled 0 writes 1.
               var data = new byte[1] { (byte)(enabled == 1 ? 0 : 1) };
               WriteBankEnable(memorybank, addr, data, node);
            }
            break;
      }
   }

   /// <summary>
   /// The byte is stored and used by the Dynadim override write that is queued right after this
   /// read.
   /// </summary>
   private void ReadDynaDimGeneralResponse(CommLayerInterface.CommunicationMessage message)
   {
      _dynaDimGeneralData = message.Data[0];
   }

   private void WriteDynaDimOverride(NetworkLayout.NetworkNode node, byte enabled)
   {
      // Clears bit 1 and then sets it only when enabled is not 1, which matches the inverted
      // CodedMains byte. For example, a stored byte of 0x07 becomes 0x05 for enabled 1 and stays
      // 0x07 for enabled 0.
      byte general = (byte)((_dynaDimGeneralData & ~(1 << DYNADIM_OVERRIDE_BIT_ADDRESS)) | (enabled == 1 ? 0 : 1 << DYNADIM_OVERRIDE_BIT_ADDRESS));
      ushort memorybank = DYNADIM_MB;
      byte addr = DYNADIM_GENERAL_ADDRESS;
      var data = new byte[1] { general };
      WriteBankEnable(memorybank, addr, data, node);
   }

   #endregion
}
