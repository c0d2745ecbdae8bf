/*
 * Runs console checks on TemplateDocument. test1 loads the default label template and prints each
 * label's geometry. It then adds a clone of the current label made round and 8 wide, and saves the
 * result beside the template with a _user suffix. test2 prints a number formatted with F0. Results
 * are only written out, nothing is asserted.
 */
using System;

namespace LandaRix
{
	/// <summary>
	/// Unit test for TemplateDocument
	/// </summary>
	class TestTemplate : AppTestCase
	{
		public TestTemplate()
		{
		}

		/// <summary>
		/// Test 1: Template Document Load/Save/Add/Remove/Clone label node 
		/// </summary>
		public void test1()
		{
			Console.WriteLine("------------- Test 1 --------------------");
			Console.WriteLine("default template label=" + TemplateReposity.GetInstance.GetDefaultLabelTemplate());

			// Test template load/save
			Console.WriteLine("Load & Parse the template");
			TemplateDocument tempDoc = new TemplateDocument();
			tempDoc.FileOpen(TemplateReposity.GetInstance.GetDefaultLabelTemplate());
			tempDoc.Reset();
			foreach (LabelNode node in tempDoc)
			{
				Console.WriteLine(node.LabelGeometry);
			}

			// Add one node 
			LabelNode row1 = (LabelNode) tempDoc.Current.Clone();
			row1.Width = 8;
			row1.LabelGeometry = eLabelGeometry.Round;
			tempDoc.Add(row1);
			Console.WriteLine("Saving to templatename.xml_user");
			// The copy is written next to the default template, named by appending _user to its
			// path.
			String userFilename = TemplateReposity.GetInstance.GetDefaultLabelTemplate()+"_user";
            tempDoc.FileSave(userFilename);

		}

		
		public void test2()
		{
		    double x1 =  2323;
            // F0 prints no decimals, so this writes "format = 2323".
            Console.WriteLine("format = {0}", String.Format("{0:F0}", x1));
		}
	}
}
