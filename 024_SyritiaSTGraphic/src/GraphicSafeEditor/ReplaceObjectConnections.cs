namespace Syritia.ST.Graphic.GraphicSafeEditor {
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Class for getting connections to/from objects that will be replaced
    /// </summary>
    internal class ReplaceObjectConnections {

        /// <summary>
        /// the old objects
        /// </summary>
        private GraphicNode oldObject;
        
        /// <summary>
        /// a graphical stroke representing a connection between graphical objects
        /// </summary>
        private SafeMultiStroke multiStroke;
        
        /// <summary>
        /// stores the objects that were connected to the multi stroke start points
        /// </summary>
        private Hashtable msPredecessorObjects;
        
        /// <summary>
        /// stores the objects that were connected to the multi stroke end points
        /// </summary>
        private Hashtable msSuccessorObjects;

        /// <summary>
        /// objects that replace old graphical objects
        /// </summary>
        private GraphicNode replaceObject;

        /// <summary>
        /// <see cref="System.Collections.Generic.List{T}"/> containing the indices of the objects in the graphical editor which should remain connected to the new object
        /// </summary>
        private List<long> remainConnectedObjectIndices;
        
        /// <summary>
        /// <see cref="System.Collections.Generic.List{T}"/> containing the indices of the objects in the graphical editor which could not remain connected to the new object since the object types are incompatible
        /// </summary>
        private List<long> notConnectedObjectIndices;
        
        /// <summary>
        /// Gets or sets the old objects
        /// </summary>
        internal GraphicNode OldObject
        {
            get
            {
                return this.oldObject;
            }
            
            set
            {
                this.oldObject = value;
            }
        }
        
        /// <summary>
        /// Gets or sets a graphical stroke representing a connection between graphical objects
        /// </summary>
        internal SafeMultiStroke MultiStroke
        {
            get
            {
                return this.multiStroke;
            }
            
            set
            {
                this.multiStroke = value;
            }
        }   

        /// <summary>
        /// Gets or sets the objects that were connected to the multi stroke start points
        /// </summary>
        internal Hashtable MsPredecessorObjects
        {
            get
            {
                return this.msPredecessorObjects;
            }

            set
            {
                this.msPredecessorObjects = value;
            }
        }

        /// <summary>
        /// Gets or sets the objects that were connected to the multi stroke end points
        /// </summary>
        internal Hashtable MsSuccessorObjects
        {
            get
            {
                return this.msSuccessorObjects;
            }

            set
            {
                this.msSuccessorObjects = value;
            }
        }

        /// <summary>
        /// Gets or sets objects that replace old graphical objects
        /// </summary>
        internal GraphicNode ReplaceObject
        {
            get
            {
                return this.replaceObject;
            }

            set
            {
                this.replaceObject = value;
            }
        }

        /// <summary>
        /// Gets indices of the objects in the graphical editor which should remain connected to the new object
        /// </summary>
        internal List<long> RemainConnectedObjectIndices
        {
            get
            {
                return this.remainConnectedObjectIndices;
            }
        }
        
        /// <summary>
        /// Gets indices of the objects in the graphical editor which could not remain connected to the new object since the object types are incompatible
        /// </summary>
        public List<long> NotConnectedObjectIndices
        {
            get 
            { 
                return this.notConnectedObjectIndices; 
            }
        }

        /// <summary>
        /// Constructor. Makes sure fields are initialized.
        /// </summary>
        internal ReplaceObjectConnections()
        {
            // Both index lists are created here and have no setter, so they are never null and
            // callers add to them directly.
            this.remainConnectedObjectIndices = new List<long>();
            this.notConnectedObjectIndices = new List<long>();    
        }
    }   
}
