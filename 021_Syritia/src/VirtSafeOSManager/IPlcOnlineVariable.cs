namespace Syritia.VirtSafeOSManager
{
    /// <summary>
    /// A variable of the controller that the engineering tool watches online.
    /// </summary>
    public interface IPlcOnlineVariable
    {
        /// <summary>1-based bit in the byte; 0 for a whole byte, word or double word.</summary>
        byte BitPosition { get; }

        /// <summary>Byte address in the variable's group.</summary>
        uint PhysicalAddress { get; }

        OnlineVariableGroupType VariableGroupType { get; set; }

        /// <summary>Size in bytes (1, 2 or 4).</summary>
        ushort VariableSize { get; set; }

        uint VariableValue { get; set; }

        ushort DataTypeId { get; }

        /// <summary>The online driver's key the value is read under.</summary>
        string PlcVariableName { get; set; }
    }
}
