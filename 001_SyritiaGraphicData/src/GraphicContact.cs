/*
 * Holds a contact's state, kind, and the name and handle of the variable it refers to, on top of
 * the shared GraphicObject data; each property is a plain stored value.
 */
using System;
using Syritia.GraphicData.Interfaces;
using Syritia.GraphicData.Internal;

namespace Syritia.GraphicData
{
	public class GraphicContact : GraphicObject, IGraphicContact
	{
		private ContactState state;
		private ContactType type;
		private string variableName;
		private long variableHandle;

		public GraphicContact()
        {
        }

		public ContactState State
		{
			get { return state; }
			set { state = value; }
		}

		public ContactType Type
		{
			get { return type; }
			set { type = value; }
		}

		public string VariableName
		{
			get { return variableName; }
			set 
			{
				// Assigning an equal name leaves the field as it was, so the outcome matches a
				// plain assignment.
				if (this.variableName != value)
				{
					this.variableName = value;
				}
			}
		}

		public long VariableHandle
		{
			get { return variableHandle; }
			set { variableHandle = value; }
		}
	}
}
