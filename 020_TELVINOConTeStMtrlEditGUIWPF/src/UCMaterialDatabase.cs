using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MaterialGUIWPF;
using TELVINO.ConTeSt.Misc.Security;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
	/// <summary>
	/// The document panel that one tab of UCMainWindowME holds; non-generic so the main window can
	/// handle every database kind alike.
	/// </summary>
	public abstract class UCMaterialDatabaseAbs : MtrlUC
	{
		private TabItem parentTabItem;

		/// <summary>
		/// The tab whose header shows the document's name, with a star while unsaved.
		/// </summary>
		public TabItem ParentTabItem
		{
			get { return parentTabItem; }
			set { parentTabItem = value; UpdateHeader(); }
		}

		/// <summary>
		/// Shared by all tabs of the main window, so a certificate chosen once is offered again.
		/// </summary>
		public CertDataUCMain CertDataMain { get; set; }

		/// <summary>
		/// The panel for a document of any database kind; null for no document.
		/// </summary>
		public static UCMaterialDatabaseAbs For(DatabaseDocAbs doc)
		{
			if (doc == null) return null;
			Type t = typeof(UCMaterialDatabase<,>).MakeGenericType(doc.GetType().GetGenericArguments());
			return (UCMaterialDatabaseAbs)Activator.CreateInstance(t, doc);
		}

		protected abstract void UpdateHeader();

		/// <summary>
		/// Asks to save unsaved changes; false when the user cancels or saving fails.
		/// </summary>
		public abstract bool CanClose();
		public abstract void Save_Executed(object sender, ExecutedRoutedEventArgs e);
		public abstract void Save_CanExecute(object sender, CanExecuteRoutedEventArgs e);
		public abstract void SaveAs_Executed(object sender, ExecutedRoutedEventArgs e);
		public abstract void SaveSigned_Executed(object sender, ExecutedRoutedEventArgs e);
	}

	/// <summary>
	/// Lists the materials of a DatabaseDoc and shows the selected one in the panel made for its
	/// class, or behind a button opening its edit dialog when the class has no panel.
	/// </summary>
	public class UCMaterialDatabase<Titem, Tdb> : UCMaterialDatabaseAbs
		where Titem : MAbsMaterial
		where Tdb : MAbsDatabase<Titem>
	{
		private DatabaseDoc<Titem, Tdb> dbDoc;
		private readonly ListBox lbMaterials;
		private readonly ScrollViewer svMaterial;

		public DatabaseDoc<Titem, Tdb> DBDoc
		{
			get { return dbDoc; }
			set
			{
				dbDoc = value;
				dbDoc.NotifyDirtyChange = UpdateHeader;
				lbMaterials.ItemsSource = dbDoc.Database.Objects;
				UpdateHeader();
			}
		}

		public UCMaterialDatabase(DatabaseDoc<Titem, Tdb> doc) : this()
		{
			DBDoc = doc;
		}

		public UCMaterialDatabase()
		{
			lbMaterials = new ListBox() { MinWidth = 200, Margin = new Thickness(2) };
			lbMaterials.SelectionChanged += lbMaterials_SelectionChanged;
			svMaterial = new ScrollViewer() { HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, Margin = new Thickness(2) };

			DockPanel dp = new DockPanel();
			DockPanel.SetDock(lbMaterials, Dock.Left);
			dp.Children.Add(lbMaterials);
			dp.Children.Add(svMaterial);
			Content = dp;
		}

		protected override void UpdateHeader()
		{
			if (ParentTabItem == null || dbDoc == null) return;
			ParentTabItem.Header = dbDoc.TabName + (dbDoc.IsDirty ? "*" : "");
		}

		/// <summary>
		/// A change in the shown panel makes the document dirty; a new name is shown in the list.
		/// </summary>
		public override void MyNotify(MtrlNotification notif, MtrlUC source)
		{
			dbDoc.SetDirty();
			if (notif is MNMtrlNameChange) lbMaterials.Items.Refresh();
			base.MyNotify(notif, source);
		}

		private void lbMaterials_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			foreach (MtrlUC uc in MNChildren.ToList()) uc.MNRemove();
			svMaterial.Content = null;

			SecCapsule<Titem> item = lbMaterials.SelectedItem as SecCapsule<Titem>;
			if (item == null) return;

			MtrlUC panel = PanelFor(item.Obj);
			if (panel != null)
			{
				panel.MNSetParent(this);
				svMaterial.Content = panel;
				return;
			}

			// no panel for this class: its dialog from MaterialGUIWPF, if there is one
			Button buEdit = new Button()
			{
				Content = Xlator.X("Redigera..."), Padding = new Thickness(6, 2, 6, 2), Margin = new Thickness(4),
				HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top
			};
			buEdit.IsEnabled = DialogFor(item.Obj) != null;
			buEdit.Click += (s, a) =>
			{
				Window dlg = DialogFor(item.Obj);
				dlg.Owner = Window.GetWindow(this);
				if (dlg.ShowDialog() != true) return;
				dbDoc.SetDirty();
				lbMaterials.Items.Refresh();
			};
			svMaterial.Content = buEdit;
		}

		/// <summary>
		/// The MtrlEditGUIWPF panel for the material's class, most derived class first; null if none.
		/// </summary>
		private static MtrlUC PanelFor(MAbsMaterial m)
		{
			if (m is MYoungConcreteSE2024) return new UCMYoungConcreteSE2024() { Mtrl = (MYoungConcreteSE2024)m };
			if (m is MYoungConcrete2013) return new UCMYoungConcrete2013() { Mtrl = (MYoungConcrete2013)m };
			if (m is MYoungConcreteME2020) return new UCMYoungConcreteME2020() { Mtrl = (MYoungConcreteME2020)m };
			if (m is MNonHydratingMaterialRelaxSE2024) return new UCMNonHydratingMaterialRelaxSE2024() { Mtrl = (MNonHydratingMaterialRelaxSE2024)m };
			if (m is MNonHydratingMaterialSE2024) return new UCMNonHydratingMaterialSE2024() { Mtrl = (MNonHydratingMaterialSE2024)m };
			if (m is MNonHydratingMaterialME2020) return new UCMNonHydratingMaterialME2020() { Mtrl = (MNonHydratingMaterialME2020)m };
			if (m is MSLGlueME2020) return new UCMSLGlueME2020() { Mtrl = (MSLGlueME2020)m };
			if (m is MScreedPrimerME2020) return new UCMScreedPrimerME2020() { Mtrl = (MScreedPrimerME2020)m };
			if (m is MSurfaceLayerME2020) return new UCMSurfaceLayerME2020() { Mtrl = (MSurfaceLayerME2020)m };
			return null;
		}

		/// <summary>
		/// The MaterialGUIWPF dialog that edits the material in place; null if none.
		/// </summary>
		private static Window DialogFor(MAbsMaterial m)
		{
			if (m is MAbsInsLayer) return FactoryDlgEditMaterial.GetInsulationDialog((MAbsInsLayer)m, false);
			if (m is MAbsNonHydratingMaterial) return FactoryDlgEditMaterial.GetNonHydratingDialog((MAbsNonHydratingMaterial)m, false);
			if (m is MAbsYoungConcrete) return FactoryDlgEditMaterial.GetYoungConcreteDialog((MAbsYoungConcrete)m, (MAbsYoungConcrete)m, false);
			return null;
		}

		public override bool CanClose()
		{
			if (!dbDoc.IsDirty) return true;
			MessageBoxResult res = MessageBox.Show(string.Format(Xlator.X("Spara ändringar i {0}?"), dbDoc.FileName),
				Xlator.X("Stäng"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
			if (res == MessageBoxResult.No) return true;
			if (res != MessageBoxResult.Yes) return false;
			if (dbDoc.HasFileName) return SaveTo(null);
			string filename = AskFileName(Xlator.X("Spara som"));
			return filename != null && SaveTo(filename);
		}

		public override void Save_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// an unnamed document has no file to save to yet
			if (!dbDoc.HasFileName) { SaveAs_Executed(sender, e); return; }
			SaveTo(null);
		}

		public override void Save_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = dbDoc.IsDirty;
		}

		public override void SaveAs_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			string filename = AskFileName(Xlator.X("Spara som"));
			if (filename != null) SaveTo(filename);
		}

		public override void SaveSigned_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			DlgSaveSigned dlg = new DlgSaveSigned() { Owner = Window.GetWindow(this), CertFileName = CertDataMain.CertFileName, Cert = CertDataMain.Cert };
			if (dlg.ShowDialog() != true) return;
			CertDataMain.CertFileName = dlg.CertFileName;
			CertDataMain.Cert = dlg.Cert;

			string filename = AskFileName(Xlator.X("Exportera signerat"));
			if (filename == null) return;
			try
			{
				dbDoc.SaveSigned(filename, dlg.Cert, dlg.Confidential);
			}
			catch (RecoverableException ex)
			{
				MessageBox.Show(ex.Message, Xlator.X("Exportera signerat"), MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// File name for the database's own kind, null when cancelled.
		/// </summary>
		private string AskFileName(string title)
		{
			MDBFactory.DBTypeInfo ti = MDBFactory.TypeInfo(dbDoc.Database.DBType);
			SaveFileDialog sfd = new SaveFileDialog() { Title = title, Filter = ti.Filter, DefaultExt = ti.Ext, AddExtension = true };
			if (dbDoc.HasFileName) sfd.FileName = dbDoc.FileName;
			else sfd.InitialDirectory = ExecEnvData.Instance.MtrlPath;
			return sfd.ShowDialog(Window.GetWindow(this)) == true ? sfd.FileName : null;
		}

		/// <summary>
		/// Saves to the document's file (filename null) or to filename; a failure is shown and
		/// gives false.
		/// </summary>
		private bool SaveTo(string filename)
		{
			try
			{
				if (filename == null) dbDoc.Save();
				else dbDoc.Save(filename);
				UpdateHeader();
				return true;
			}
			catch (RecoverableException ex)
			{
				MessageBox.Show(ex.Message, Xlator.X("Spara"), MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
		}
	}
}
