/*
 * Event data for a shape action, carrying the action kind and a start and end point, all set
 * together by the one constructor.
 */
using System;
using System.Drawing;

namespace LandaRix
{
	/// <summary>
	/// Summary description for ShapeEventArgs.
	/// </summary>
	public class ShapeEventArgs : EventArgs
	{
		public eShapeAction action = eShapeAction.None;
		public Point startPoint;
		public Point endPoint;

		public ShapeEventArgs(eShapeAction action, Point p1, Point p2)
		{
			this.action = action;
			startPoint = p1;
			endPoint = p2;
		}
	}
}
