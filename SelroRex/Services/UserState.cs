/*
 * Holds per-call state for service operations: an identifier generated at construction, a list of
 * arguments and one extra object.
 */
using System;
using System.Collections;

namespace SelroRex.Services
{
    public class UserState
    {
        public UserState()
        {
            // The private setter means the Guid is assigned only here, so each instance keeps the
            // identifier it was created with.
            Guid = Guid.NewGuid();
        }
        public Guid Guid
        {
            get
            {
                return _Guid;
            }
            private set
            {
                _Guid = value;
            }
        }
        public ArrayList Arguments
        {
            get
            {
                return _Arguments;
            }
            set
            {
                _Arguments = value;
            }
        }
        public object AdditionalState
        {
            get
            {
                return _AdditionalState;
            }
            set
            {
                _AdditionalState = value;
            }
        }
        /// <summary>
        /// The list starts empty rather than null, but the public setter can still replace it with
        /// null.
        /// </summary>
        private ArrayList _Arguments = new ArrayList();
        private Guid _Guid;
        private object _AdditionalState;
    }
}
