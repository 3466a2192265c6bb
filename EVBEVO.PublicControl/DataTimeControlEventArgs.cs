/*
 * Event argument that carries one DateTime, set in the constructor and exposed read-only through
 * DataTime.
 */
using System;

namespace EVBEVO.PublicControl
{
    public sealed class DataTimeControlEventArgs : EventArgs
    {

        private DateTime _DataTime;

        public DataTimeControlEventArgs(DateTime datatime)
        {

            this._DataTime = datatime;

        }

        public DateTime DataTime
        {
            get { return _DataTime; }
        }
    }
}
