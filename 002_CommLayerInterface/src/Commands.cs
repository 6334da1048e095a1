/*
 * Bundles a command DataTable with a LightControl and a ControlDevice; both constructors set all
 * three, the parameterless one supplying an empty table.
 */
using System.Data;

namespace CommLayerInterface
{
    public class Commands
    {
        public Commands(DataTable commands)
        {
            // The table is stored as passed, so a null argument leaves CommandsTable null.
            CommandsTable = commands;

            LightControl = new LightControl();
            ControlDevice = new ControlDevice();
        }

        public Commands()
        {
            CommandsTable = new DataTable();
            LightControl = new LightControl();
            ControlDevice = new ControlDevice();
        }

        public DataTable CommandsTable { get; set; }

        public LightControl LightControl { get; set; }

        public ControlDevice ControlDevice { get; set; }
    }
}
