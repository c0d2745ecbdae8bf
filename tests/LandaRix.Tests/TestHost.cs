using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LandaRix;
using LandaRix.ui;
using Microsoft.Win32;

/// <summary>
/// Starts and stops the main window as Program does, on the tests' own registry store, and reaches
/// the parts it joins.
/// </summary>
static class TestHost
{
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

	public static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, Hidden).GetValue(o);
	}

	/// <summary>Begins a fresh trial and starts the main window.</summary>
	public static AppLabelForm Start()
	{
		Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft", true).DeleteSubKeyTree("DirectPlay", false);
		AppLabelForm form = new AppLabelForm(new string[0]);
		form.Show();
		Application.DoEvents();
		return form;
	}

	/// <summary>Takes the window's parts off the shared event dispatch, then disposes it.</summary>
	public static void Stop(AppLabelForm form)
	{
		foreach (FieldInfo f in typeof(AppLabelForm).GetFields(Hidden))
		{
			object part = f.GetValue(form);
			if (part is ILabelObserver)
				AppEventDispatch.Instance.RemoveLabelObserver((ILabelObserver)part);
			if (part is IDocObserver)
				AppEventDispatch.Instance.RemoveDocObserver((IDocObserver)part);
		}
		AppEventDispatch.Instance.RemoveLabelObserver(form);
		form.Dispose();
		// Exit destroys the shared picture browser; the next start is a new process with a new one.
		if (PictureForm.Instance.IsDisposed)
			PictureForm.Instance = (PictureForm)Activator.CreateInstance(typeof(PictureForm), true);
	}

	/// <summary>The shipped template, put where TemplateReposity looks (as setup-host.sh does).</summary>
	public static string ShippedTemplate()
	{
		string d = AppDomain.CurrentDomain.BaseDirectory;
		while (!File.Exists(Path.Combine(d, "LandaRix", "Templates", "CompuLabel Std.plt")))
			d = Path.GetDirectoryName(d.TrimEnd('/'));
		string target = Path.Combine(TemplateReposity.GetInstance.GetTemplateDirectory(), "CompuLabel Std.plt");
		File.Copy(Path.Combine(d, "LandaRix", "Templates", "CompuLabel Std.plt"), target, true);
		return TemplateReposity.GetInstance.GetDefaultLabelTemplate();
	}

	/// <summary>The first control of type T inside parent, at any depth.</summary>
	public static T Find<T>(Control parent) where T : Control
	{
		foreach (Control c in parent.Controls)
		{
			T found = c as T ?? Find<T>(c);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>Acts on the next visible form of type T once it is shown; the timer is returned so
	/// a caller can stop it when no such form came.</summary>
	public static Timer WhenShown<T>(Action<T> act) where T : Form
	{
		return WhenShown<T>(act, f => true);
	}

	public static Timer WhenShown<T>(Action<T> act, Func<T, bool> match) where T : Form
	{
		Timer timer = new Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
			{
				if (f is T && f.Visible && match((T)f))
				{
					timer.Stop();
					act((T)f);
					return;
				}
			}
		};
		timer.Start();
		return timer;
	}

	/// <summary>Answers the next message box with the given button; its text lands in texts.</summary>
	public static Timer AnswerMessage(DialogResult answer, List<string> texts)
	{
		return WhenShown<Form>(f =>
		{
			texts.Add(Field<string>(f, "msgbox_text"));
			f.DialogResult = answer;
		}, f => f.GetType().Name == "MessageBoxForm");
	}

	/// <summary>File > New: the template dialog opens, the shipped template is picked and Open pressed.</summary>
	public static LabelManager NewDocument(AppLabelForm form)
	{
		ShippedTemplate();
		WhenShown<TemplateOpenDialog>(f =>
		{
			Field<ComboBox>(f, "modelName").SelectedItem = "CompuLabel Std.plt";
			f.GetType().GetMethod("openTemplate_Click", Hidden).Invoke(f, new object[] { null, EventArgs.Empty });
		});
		form.CreateFileNew();
		Application.DoEvents();
		return (LabelManager)Field<WorkspaceController>(form, "workSpaceTabControl").SelectedTab;
	}

	public static LabelEditor Editor(LabelManager manager)
	{
		return (LabelEditor)manager.Controls[0].Controls[0];
	}

	/// <summary>Adds a rectangle to the current label, as Paste does, with nothing selected.</summary>
	public static ShapeObject AddRectangle(LabelManager manager, RectangleF r)
	{
		LabelEditor editor = Editor(manager);
		RectangleShape shape = new RectangleShape(editor, PointF.Empty);
		shape.Rectf = r;
		manager.LabelDoc.Current.AddShape(editor, shape);
		manager.LabelDoc.Current.SelectAll(false);
		ShapeObject added = null;
		foreach (ShapeObject s in manager.LabelDoc.Current)
			added = s;
		return added;
	}
}
