using System;

namespace Nokia.CareSuite.ConnectionManager
{
    /// <summary>
    /// Thrown when a read only object is changed.
    /// </summary>
    public class ObjectIsReadOnlyException : Exception
    {
        public ObjectIsReadOnlyException(string message)
            : base(message)
        {
        }
    }
}
