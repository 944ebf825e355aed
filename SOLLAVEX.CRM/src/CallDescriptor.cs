namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Represents a call descriptor.
    /// </summary>
    public class CallDescriptor
    {
        /// <summary>
        /// Starts at 1 because the leg that creates the descriptor is already counted; the
        /// constructor does not increment it.
        /// </summary>
        private int legCount = 1;
        private CallInformation callInformation;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="callInformation"></param>
        public CallDescriptor(CallInformation callInformation)
        {
            this.callInformation = callInformation;
        }

        #region Properties

        /// <summary>
        /// The associated calfInformation object.
        /// </summary>
        public CallInformation CallInformation
        {
            get { return this.callInformation; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Mark an additional leg joined in the call.
        /// This happens when there are many clients having the same extension activity.
        /// </summary>
        public void IncrementLegCount()
        {
            ++this.legCount;
        }

        /// <summary>
        /// Mark that one leg has left the call, and check if the call is fully dropped.
        /// </summary>
        /// <returns>True if the call is dropped, False otherwise.</returns>
        public bool DecrementLegCount()
        {
            --this.legCount;
            // True only when this call brings the count to exactly zero; calling again afterwards
            // makes it negative and returns false.
            return (this.legCount == 0);
        }

        #endregion
    }
}
