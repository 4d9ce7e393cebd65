using System.ComponentModel;

namespace Net.PelriNex.BarcodeSoftware.Value
{
    /// <summary>
    /// Type this entity as a value object
    /// </summary>
    public class HelpDetails : ValueObject
    {
        /// <summary>
        /// Name and Description start as visible placeholders and Tick as empty, while ActiveTick
        /// stays null until it is set.
        /// </summary>
        public HelpDetails()
        {
            Name = "<Topic Name>";
            Description = "<Topic Description>";
            Tick = "";
        }
        /// <summary>
        /// Internal storage of the primary data item for this value object
        /// </summary>
        private string _Name;

        /// <summary>
        /// Topic name
        /// </summary>
        public string Name { get { return _Name; } set { _Name = value; RaisePropertyChanged("Name"); } }

        /// <summary>
        /// Internal storage of the topic description
        /// </summary>
        private string _Description;

        /// <summary>
        /// Topic description
        /// </summary>
        public string Description { get { return _Description; } set { _Description = value; RaisePropertyChanged("Description"); } }

        private string _Tick;

        /// <summary>
        /// Textual check value
        /// </summary>
        public string Tick { get { return _Tick; } set { _Tick = value; RaisePropertyChanged("Tick"); } }

        private string _ActiveTick;
        /// <summary>
        /// Textual check value
        /// </summary>
        public string ActiveTick { get { return _ActiveTick; } set { _ActiveTick = value; RaisePropertyChanged("ActiveTick"); } }

    }
}
