using System.Collections.Generic;
using System.Linq;
using IOLab.Dali;

namespace DaliCommunicationModule
{
    /// <summary>
    /// Builds the DALI command of a command id and sends it through the active interface. The ids
    /// are those of the interface library's command list (<see cref="CommLayerInterface.Commands"/>):
    /// the opcode for a command to an address, 256 and up for special commands, the device type
    /// shifted by 16 plus the opcode for application extended commands, -1 for direct arc power.
    /// </summary>
    internal class DaliFrameBuilder : CommandSender
    {
        private readonly List<DaliCommLayerBase> _daliIoHandlers;

        internal DaliFrameBuilder(List<DaliCommLayerBase> daliIoHandlers)
        {
            _daliIoHandlers = daliIoHandlers;
        }

        /// <summary>
        /// A query gives its answer as the one data byte; any other command is only sent, with data
        /// as its variable byte (the level of direct arc power, the value of a special command).
        /// </summary>
        public override CommunicationData CommandSend(byte shortAddress, int cmdId, byte data)
        {
            var handler = _daliIoHandlers.First(x => x.IsActive);
            var command = new DaliObjectBase((DaliCommands)cmdId);

            if (command.Type == DaliCommandType.Query || command.Type == DaliCommandType.SpecialQuery)
            {
                var answer = data;
                var queryResult = handler.Read(shortAddress, command, ref answer);
                return new CommunicationData(MemoryBankTypeMapper.QueryResultConvert(queryResult), new[] { answer });
            }

            var result = handler.Write(shortAddress, command, data);
            return new CommunicationData(MemoryBankTypeMapper.QueryResultConvert(result), new byte[0]);
        }
    }
}
