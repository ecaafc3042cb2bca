namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopClearanceAddin
{
    using System.ComponentModel;

    /// <summary>
    /// Represents a lift entry in the drop down list
    /// </summary>
    public class Lift : INotifyPropertyChanged
    {
        /// <summary>
        /// Field which holds Lift Id Title
        /// </summary>
        private string _liftId;

        /// <summary>
        /// Field which indicates whether the Lift is selected
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Initializes a new instance of the <see cref="Lift"/> class.
        /// </summary>
        /// <param name="title">Set the lift title</param>
        public Lift(string title)
        {
            this.LiftId = title;
        }

        /// <summary>
        /// The event to notify a handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets Id of the lift
        /// </summary>
        public string LiftId
        {
            get
            {
                return this._liftId;
            }

            set
            {
                this._liftId = value;
                this.NotifyPropertyChanged("LiftId");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Lift is selected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }

            set
            {
                // The notification is raised even when the value is unchanged.
                this._isSelected = value;
                // The two-way IsChecked binding relies on this notification to update a check box
                // when "All" changes the lifts in code.
                this.NotifyPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Notify the all subscriber.
        /// </summary>
        /// <param name="propertyName">Display the changed property name.</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // The event is null when nothing has subscribed, so it is raised only when there is at
            // least one handler.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
