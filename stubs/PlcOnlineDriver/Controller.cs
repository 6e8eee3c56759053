// Stand-in for the controller (a standard PLC with its code-online server) that the virtual
// SafeOS reaches through an online driver: it keeps a process image whose values change as its
// program runs, and answers control codes and online values from it.
namespace ControllerStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Text;
    using Syritia.UtlCLibServiceProvider;

    /// <summary>
    /// A running controller. Each cycle its program copies the inputs to the outputs of the same
    /// group and counts its cycles in the markers. Control code slots (index 48 on) select cells
    /// by "ID 00 00 cell"; online value slots below 48 are the system values.
    /// </summary>
    internal class Controller
    {
        private const uint FirstValueSlot = 48;
        private const byte SafeRunState = 0x66;
        private const ushort FirmwareVersion = 0x0100;
        private const int ProjectNameWords = 6;

        private readonly Dictionary<uint, int> controlCodes = new Dictionary<uint, int>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private byte[] inputs;
        private int islandNumber;
        private int cycleTime;

        /// <param name="inputs">The input terminals' bytes, hex text.</param>
        public Controller(int islandNumber, string inputs, int cycleTime)
        {
            this.islandNumber = islandNumber;
            this.cycleTime = Math.Max(1, cycleTime);
            this.inputs = new byte[(inputs ?? string.Empty).Length / 2];
            for (int i = 0; i < this.inputs.Length; i++)
            {
                this.inputs[i] = byte.Parse(inputs.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
        }

        private long Cycles
        {
            get { return this.clock.ElapsedMilliseconds / this.cycleTime; }
        }

        public void SetControlCode(uint slot, int code)
        {
            lock (this.controlCodes)
            {
                this.controlCodes[slot] = code;
            }
        }

        /// <summary>The value of an online value slot; 0 for a slot not in use.</summary>
        public int ReadValue(uint slot)
        {
            lock (this.controlCodes)
            {
                int island, amount, code = 0;
                this.controlCodes.TryGetValue(0, out island);
                this.controlCodes.TryGetValue(1, out amount);
                if (slot >= FirstValueSlot)
                {
                    bool active = island == this.islandNumber && slot < FirstValueSlot + amount && this.controlCodes.TryGetValue(slot, out code);
                    return active ? this.ReadCell((byte)(code >> 24), code & 0xFF) : 0;
                }
            }

            return this.ReadSystemValue(slot);
        }

        /// <summary>A 16-bit cell: the byte at the even address is the high byte.</summary>
        private int ReadCell(byte id, int cell)
        {
            switch (id)
            {
                case 35: // diagnostic, safe and non-safe inputs, and their outputs
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                    return (this.InputByte(2 * cell) << 8) | this.InputByte((2 * cell) + 1);
                default: // markers (43 + block)
                    return id >= 43 ? (int)(this.Cycles & 0xFFFF) : 0;
            }
        }

        private int InputByte(int address)
        {
            return address < this.inputs.Length ? this.inputs[address] : 0;
        }

        /// <summary>
        /// Project header (name at 4..9, two characters a word; logic block CRC at 16..17, address
        /// block CRC at 18..19, high word first), code size 22, firmware 23, cycle times 24 and 25,
        /// PLC state 43. The project is the one the engineering tool has open, as downloaded.
        /// </summary>
        private int ReadSystemValue(uint slot)
        {
            StringBuilder name = new StringBuilder();
            UtlCLibService.Instance.GetProjectProperty(10100u, name);
            int logicBlockCrc = 0, addressBlockCrc = 0;
            UtlCLibService.Instance.GetProjectPropertyLong(1007016u, ref logicBlockCrc);
            UtlCLibService.Instance.GetProjectPropertyLong(1007017u, ref addressBlockCrc);
            string text = name.ToString().PadRight(2 * ProjectNameWords);
            if (slot >= 4 && slot < 4 + ProjectNameWords)
            {
                int i = 2 * (int)(slot - 4);
                return ((text[i] & 0xFF) << 8) | (text[i + 1] & 0xFF);
            }

            switch (slot)
            {
                case 16: return (logicBlockCrc >> 16) & 0xFFFF;
                case 17: return logicBlockCrc & 0xFFFF;
                case 18: return (addressBlockCrc >> 16) & 0xFFFF;
                case 19: return addressBlockCrc & 0xFFFF;
                case 23: return FirmwareVersion;
                case 24:
                case 25: return this.cycleTime;
                case 43: return SafeRunState;
                default: return 0;
            }
        }
    }
}
