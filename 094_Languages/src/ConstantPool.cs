using System;

namespace Languages
{
    /// <summary>
    /// Hidden lookup of the program's numeric constants (error codes, exit codes, code step). Its
    /// table is not part of the sources, so every call ends with an exception naming the lookup and
    /// the number asked for.
    /// </summary>
    internal static class ConstantPool
    {
        internal static int GetInt(int index)
        {
            throw new NotSupportedException("ConstantPool.GetInt(" + index + ")");
        }
    }
}
