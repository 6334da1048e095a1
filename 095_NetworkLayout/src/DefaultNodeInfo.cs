using System.Data;

namespace NetworkLayout {
    /// <summary>
    /// Class used to create <see cref="NodeInfo"/> objects for when no manufacturer specific information has been added.
    /// </summary>
    public class DefaultNodeInfo : NodeInfo {
        /// <summary>
        /// Constructor for the <see cref="DefaultNodeInfo"/> object.
        /// </summary>
        public DefaultNodeInfo() {
            // No manufacturer data is ever read for this node, so it is marked as read up front to
            // keep identification from waiting on it.
            PropertiesRead = true;
        }

        /// <summary>
        /// Retrieves <see cref="DataTable"/> with the node's properties. Empty <see cref="DataTable"/> is returned when no
        /// 12 numbered code exists.
        /// </summary>
        /// <returns>The node's properties information.</returns>
        public override DataTable GetProperties() {
            string twelveNumberedCode = GetDisplayableTwelveNumberedCode();
            // Only a non-empty code produces columns; callers that merge the result get nothing
            // added when the code is missing or empty.
            if(twelveNumberedCode != Strings.Empty) {
                DataTable properties = new DataTable();
                properties.Columns.Add(Strings.Property, typeof(string));
                properties.Columns.Add(Strings.Value, typeof(string));

                properties.Rows.Add(Strings.TwelveNumberedCode, twelveNumberedCode);

                return properties;
            } else {
                // A table with no columns, so merging it into a device's properties adds no rows
                // or columns.
                return new DataTable();
            }
        }
    }
}
