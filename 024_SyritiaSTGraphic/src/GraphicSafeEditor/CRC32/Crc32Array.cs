namespace Syritia.ST.Graphic.GraphicSafeEditor.CRC32
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Zuständig für die Erzeugung verketteter CRC32-Codes
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal class Crc32Array
    {
        /// <summary>
        /// Aktuelle Anzahl der bisher zugefügten Bytes
        /// </summary>
        private ulong actualByteCount;

        /// <summary>
        /// Aktueller Crc32-Code
        /// </summary>
		private Crc32Builder actualCrc = new Crc32Builder();

        /// <summary>
        /// Array mit einzelnen Crc32-Codes
        /// </summary>
        private ArrayList crc32ArrayList = new ArrayList();

        /// <summary>
        /// Konstruktor
        /// </summary>
        internal Crc32Array()
        {
            this.NewCrc32();
        }

        /// <summary>
        /// Berechnung eines Crc32-Codes des übergebenen Datenblocks.
        /// Variable Datenblocklänge wird erlaubt, max. 4096 Bytes pro Crc32-Code
        /// </summary>
        /// <param name="data">Datenarray</param>
        /// <param name="length">Datenblocklänge</param>
        internal void CalcCrc32(byte[] data, uint length)
        {
            byte[] subData;
            int index = 0;
            uint actualLength = length;

            // A null array or zero length adds nothing and leaves the running CRC and byte count
            // unchanged.
            if (data == null || length == 0)
            {
                return;
            }

            // Data is cut into 4096-byte blocks; each full block closes one CRC and starts a new
            // one. For example, 10000 bytes give two stored CRCs plus a running CRC over 1808
            // bytes.
            while (actualLength != 0)
            {
                // Teilblock kleiner 4Kb -> Crc32 bilden
                if (actualLength <= 4096 - this.actualByteCount)
                {
                    // Teildaten kopieren
                    subData = new byte[data.Length - index];
                    // The copy takes the whole rest of the array, but only actualLength bytes of
                    // it are passed to the CRC builder.
                    Array.Copy(data, index, subData, 0, data.Length - index);
                    
                    // Crc32 bilden
                    this.actualCrc.CalcCrc32(subData, actualLength);
                    
                    // aktuelle Anzahl bisher zugefügter Bytes bestimmen
                    this.actualByteCount += actualLength;
                    actualLength = 0;
                }
                else
                {
                    uint blockSize = 4096 - (uint)this.actualByteCount;
                    
                    // Teildaten kopieren
                    subData = new byte[blockSize];
                    Array.Copy(data, index, subData, 0, (int)blockSize);
                    
					// Crc32 bilden
                    this.actualCrc.CalcCrc32(subData, blockSize);
                    
                    // letzten Crc32 des Arrays hinzufügen
                    this.crc32ArrayList.Add(this.actualCrc.ActualCrc32);
                    
					// neuen Crc32 bilden
					this.actualCrc.NewCrc32(0);
                    this.actualByteCount = 0;
                    
					// Daten-Teilblock behandelt
                    index += (int)blockSize;
                    actualLength -= blockSize;
                }
            }
        }

        /// <summary>
        /// Gibt Array mit Crc32-Codes zurück.
        /// Aufruf erfolgt nach erfolgter Bildung mit CalcCrc32(...)
        /// </summary>
        /// <param name="crc32Array">Crc32-Array</param>
        /// <param name="numberOfCrc32">Anzahl der Crc32-Codes</param>
        internal void GetCrc32(out ulong[] crc32Array, out int numberOfCrc32)
        {
            // The running CRC of a partial last block is only stored here, and only if bytes were
            // added since the last full block.
            if (this.actualByteCount != 0)
            {
                this.crc32ArrayList.Add(this.actualCrc.ActualCrc32);
                this.actualByteCount = 0;
            }

            ulong[] myCrc32Array = new ulong[this.crc32ArrayList.Count];

            if (myCrc32Array != null)
            {
                for (int i = 0; i < this.crc32ArrayList.Count; i++)
                {
                    // The list elements are unboxed as ulong, so ActualCrc32 must be a ulong for
                    // this cast to succeed.
                    myCrc32Array[i] = (ulong)this.crc32ArrayList[i];                    
                }
            }

            crc32Array = myCrc32Array;
            numberOfCrc32 = this.crc32ArrayList.Count;
        }

        /// <summary>
        /// Sollte die Berechnung des Crc32-Codes bei einem neuen Datenblock neu gestartet 
        /// werden, so wird diese Methode aufgerufen.
        /// Dies ist notwendig, um NICHT den Crc32-Code einer Datei im Verlauf zu ändern!
        /// </summary>
        internal void NewCrc32()
        {
            // This clears the stored codes and the running CRC, so a new data set does not change
            // the CRCs already returned for earlier data.
            this.actualByteCount = 0;
            this.crc32ArrayList.Clear();
            this.actualCrc.NewCrc32(0);
        }
    }
}
