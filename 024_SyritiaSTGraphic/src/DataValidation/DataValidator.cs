/*
 * Decides whether a graphic document still matches its underlying data by reducing each side to a
 * byte array and comparing the two. The constructor wraps the data model in a DataValidationSet
 * and the GoDocument in a GraphicValidationSet. Validate then calls Load on each set, which builds
 * and serializes the validation items, and reports true only when both outputs are identical.
 */
namespace Syritia.ST.Graphic.DataValidation
{
    using System;
    using System.Linq;
    using Syritia.GraphicData;
    using Syritia.ST.Graphic.GraphicEditorBase;
    using Syritia.ST.Graphic.GraphicSafeEditor;
    using Northwoods.Go;

    internal class DataValidator
    {
        /// <summary>
        /// Hidden so that an instance can only be made with both sources, which the public
        /// constructor checks for null.
        /// </summary>
        private DataValidator()
        {
        }

        public DataValidator(GraphicManager data, GoDocument document)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            this.dataValidationSet = new DataValidationSet(data);
            this.graphicValidationSet = new GraphicValidationSet(document);
        }

        /// <summary>
        /// These are the data side and the graphic side of the comparison; both are set once in the
        /// constructor and loaded by Validate.
        /// </summary>
        private readonly ValidationSet dataValidationSet;
        private readonly ValidationSet graphicValidationSet;

        public bool Validate()
        {
            byte[] dataValidationData = this.dataValidationSet.Load();
            byte[] graphicValidationData = this.graphicValidationSet.Load();

            bool isValid = false;
            // Arrays of different length fail at once; arrays of equal length are compared byte by
            // byte, stopping at the first difference.
            if (dataValidationData.Length == graphicValidationData.Length)
            {
                int sum = 0;
                for (int i = 0; i < dataValidationData.Length; i++)
                {
                    if (dataValidationData[i] != graphicValidationData[i])
                    {
                        break;
                    }

                    sum++;
                }

                // sum counts the matching bytes before the first mismatch, so it equals the length
                // only when all bytes agree. For example, length 4 with a mismatch at index 2
                // gives sum 2 and false. Two empty arrays give 0 == 0 and count as valid.
                isValid = sum == dataValidationData.Length;
            }

            return isValid;
        }

        /// <summary>
        /// For debug purpose only, for the moment.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void AnalyzeDataSets()
        {
            var orderedDataObjecs = from kvp in this.dataValidationSet.Objects orderby kvp.Key select kvp;
            var orderedGraphicObjects = from kvp in this.graphicValidationSet.Objects orderby kvp.Key select kvp;

            if (orderedDataObjecs.Count() == orderedGraphicObjects.Count())
            {
                // For debug purpose
                for (int i = 0; i < orderedDataObjecs.Count(); i++)
                {
                    var orderedDataObject = orderedDataObjecs.ElementAt(i);
                    var orderedGraphicObject = orderedGraphicObjects.ElementAt(i);
                }
            }

            // Sort both set of connection and performs an initial check
            this.dataValidationSet.Connections.Sort();
            this.graphicValidationSet.Connections.Sort();
            if (this.dataValidationSet.Connections.Count == this.graphicValidationSet.Connections.Count)
            {
                // For debug purpose
                for (int i = 0; i < this.graphicValidationSet.Connections.Count; i++)
                {
                    var dataConnection = this.dataValidationSet.Connections[i];
                    var graphicConnection = this.graphicValidationSet.Connections[i];
                }
            }
        }
    }
}
