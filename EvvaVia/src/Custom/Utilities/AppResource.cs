/*
 * Loads icons and bitmaps embedded in the assembly of one shared type, set once through AppType;
 * until it is set both loaders return null.
 */
using System;
using System.Drawing;

namespace Custom.Utilities
{
	public class AppResource
	{
		public static Type mAppType;

		public AppResource()
		{
		}

		public static Type AppType
		{
			get{return mAppType;}
			set{mAppType = value;}
		}

		public static Icon LoadIcon (string iconName)
		{
			if (mAppType == null)
				return null;

			return new Icon (mAppType, iconName);
		}

		public static Bitmap LoadBitmap (string bmName)
		{
			if (mAppType == null)
				return null;

			return new Bitmap (mAppType, bmName);
		}
	}
}
