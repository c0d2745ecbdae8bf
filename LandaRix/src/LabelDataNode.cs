/*
 * Holds one label's saved data read from an XML element: Id and PrintEnabled come from its
 * attributes, and each child node is kept as a shape node, yielded in document order.
 */
using System;
using System.Collections;
using System.Xml;

namespace LandaRix
{
	public class LabelDataNode : IEnumerable
	{
		private int id;
        private Boolean printEnabled;
		private ArrayList shapeNodes = new ArrayList();

		public LabelDataNode(XmlNode data) 
		{
			// get id
			id = Int32.Parse(data.Attributes.GetNamedItem("Id").Value);
            // Both attributes must be present; a missing one leaves GetNamedItem returning null
            // and the constructor throws.
            printEnabled = Boolean.Parse(data.Attributes.GetNamedItem("PrintEnabled").Value);
			for (int i = 0; i < data.ChildNodes.Count; i++)
			{
				// Child nodes are stored whatever their node type, without filtering.
				shapeNodes.Add(data.ChildNodes[i]);
			}
		}

		public int Count 
		{ 
			get { return shapeNodes.Count; }  
		}
		public int Id { get { return id; } set { id = value; } }
		public bool PrintEnabled { get { return printEnabled; } set { printEnabled = value; } }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < shapeNodes.Count; i++)
            {
                yield return shapeNodes[i];
            }
        }
    }
}
