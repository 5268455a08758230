using System;

namespace Network_Setup
{
    /// <summary>
    /// Thrown on a transaction failure only while TransactionShouldThrow is true. The message is
    /// the ValidationResult text.
    /// </summary>
    public class ModbusException : Exception
    {
        public ModbusException(string msg) : base(msg) { }
    }
}
