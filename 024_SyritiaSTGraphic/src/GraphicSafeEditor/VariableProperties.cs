/*
 * Holds a variable's name, its local number and whether its signal is safe, all fixed at
 * construction; only the flag marking use as an output can change later.
 */
using Syritia.GraphicData;

namespace Syritia.ST.Graphic.GraphicSafeEditor
{
    class VariableProperties
    {
        private string name;
        public string Name
        {
            get { return this.name; }
        }

        private bool isSafe;
        public bool IsSafe
        {
            get { return this.isSafe; }
        }

        private int localNumber;
        public int LocalNumber
        {
            get { return this.localNumber; }
        }

        private bool isUsedAsOutput;
        public bool IsUsedAsOutput
        {
            get { return this.isUsedAsOutput; }
            set { this.isUsedAsOutput = value; }
        }

        internal VariableProperties(string varName, SafeState signalSafetyState, int nLocalNumber)
        {
            name = varName;
            // Any SafeState other than Safe makes the variable count as not safe.
            isSafe = (signalSafetyState == SafeState.Safe);
            localNumber = nLocalNumber;
        }
    }
}
