/*
 * Hosts a tab strip of material database documents, where each tab's content is a
 * UCMaterialDatabaseAbs. The constructor sets menu headers and tooltips and creates the one
 * CertDataUCMain that is handed to every tab it opens. The first Loaded event builds the manual
 * submenus from host-supplied lists, creates the reusable OpenFileDialog and opens the
 * command-line file if one is given. New, Open and Close manage the tabs here, while Save, Save as
 * and signed export are forwarded to the selected document. Open relies on Loaded having run, and
 * exit relies on the host having set MainWindow.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MaterialGUIWPF;
using System.IO;
using System.Windows.Media;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
	public partial class UCMainWindowME : MtrlUC
	{
		/// <summary>
		/// Closed by OnExit, so the host must set it before the exit menu item is used.
		/// </summary>
		public Window MainWindow { get; set; }

		/// <summary>
		/// Keeps OnLoaded's setup to one run, since WPF can raise Loaded again if the control is
		/// re-attached to the visual tree.
		/// </summary>
		private bool firstExecuted = false;

		/// <summary>
		/// A non-null, non-empty value makes the first load open this file in a new, selected tab.
		/// </summary>
		public string CmdLineFileName { get; set; }
		
		public delegate void OnMenuDel();
		/// <summary>
		/// Receives the Tag of the clicked manual entry: top-level entries pass their index, and
		/// submenu entries pass their index plus 100, 200, 300 or 400.
		/// </summary>
		public delegate void OnMenuIntDel(int i);

		public OnMenuDel OnAboutDel { get; set; }
		public OnMenuIntDel OnManualDel { get; set; }
		/// <summary>
		/// Only OnManualDel and HelpMenuCommands are checked for null; once both are set, the H, S,
		/// F and M lists are read as well. For example, index 5 of HelpMenuSCommands gets tag 205.
		/// </summary>
		public List<string> HelpMenuCommands { get; set; }
		public List<string> HelpMenuHCommands { get; set; }
		public List<string> HelpMenuFCommands { get; set; }
		public List<string> HelpMenuMCommands { get; set; }
		public List<string> HelpMenuSCommands { get; set; }

		/// <summary>
		/// Created once in OnLoaded and reused by Open_Executed, so its InitialDirectory carries
		/// over from one open to the next.
		/// </summary>
		private OpenFileDialog ofd;

		/// <summary>
		/// Shared through CertDataMain by every document tab created here.
		/// </summary>
		private CertDataUCMain CertData;

		/// <summary>
		/// The getter reports IsVisible, which is also false while an ancestor is hidden. The
		/// setter uses Hidden rather than Collapsed, so the bar keeps its layout space.
		/// </summary>
		public bool StyleColorBarIsVisible
		{
			get { return rctStyleColorBar.IsVisible; }
			set { rctStyleColorBar.Visibility = value ? Visibility.Visible : Visibility.Hidden; }
		}	

		public Brush StyleColorBarBrushFill
		{
			get { return rctStyleColorBar.Fill; }
			set { rctStyleColorBar.Fill = value; }
		}	

		public UCMainWindowME()
		{
			TELVINOReleaseCheck.Control();

			InitializeComponent();
			this.Background = StylingPreferences.BkgBrushMain;
			gridUserArea.Background = StylingPreferences.BkgBrushUserArea;

			miFile.Header = Xlator.XI("2553c531-572a-45ba-801d-15943b66625c", "_Arkiv");
				miNew.Header = Xlator.XI("f58ae63d-35c7-4920-b8ab-5de5635951a6", "_Nytt...");
				miOpen.Header = Xlator.XI("e4bfd873-3eca-4555-96f3-e8885f8d92fd", "_Öppna...");
				miSave.Header = Xlator.XI("9042626f-1d83-4204-aaaa-0c27cbbba816", "_Spara...");
				miSaveAs.Header = Xlator.XI("22e5cacf-1342-4178-95f0-735c9bd3deba", "Spara s_om..."); // Save as...
				// Uses Xlator.X without an id, unlike the neighbouring headers.
				miSaveSigned.Header = Xlator.X("Exportera s_ignerat..."); // Save as signed...
				miClose.Header = Xlator.XI("9982f0fe-bbc6-4907-b759-5900853d7275", "S_täng");
				miExit.Header = Xlator.XI("6cdf4ef6-e602-4f40-a678-7c187fed63d5", "_Avsluta");
			miHelp.Header = Xlator.XI("a340a54e-2276-49cf-8de9-64a3ad50d959", "_Hjälp");
				miAbout.Header = Xlator.XI("5a6b2e8f-0603-4b64-ab0c-26cbdafca497", "_Om...");

			// tooltip texts
			buNew.ToolTip = Xlator.XI("378d9caa-ecd3-431f-8dee-17c3f6eb7102", "Nytt...");
			buOpen.ToolTip = Xlator.XI("8b94e065-6086-48e6-8ad6-131dad16baa8", "Öppna...");
			buSave.ToolTip = Xlator.XI("cf0dfa19-b1bf-44f4-a5db-db64d5873ea3", "Spara");

			// Exists before any tab is created, including the one for the command-line file.
			CertData = new CertDataUCMain();
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			if (!firstExecuted)
			{
				// Help menus
				if (OnManualDel == null || HelpMenuCommands == null) { miManual.Visibility = Visibility.Collapsed; }
				else
				{
					for (int i = 0; i < HelpMenuCommands.Count; ++i)
					{
						MenuItem mi = new MenuItem();
						mi.Header = HelpMenuCommands[i];
						mi.Tag = i;
						mi.Click += OnManual;
						miManual.Items.Add(mi);
					}
					// The four group headers have no Click handler and no Tag; only their children
					// call OnManual.
					MenuItem mih = new MenuItem();
					mih.Header = Xlator.X("Hållfasthet");
					miManual.Items.Add(mih);
					for (int i = 0; i < HelpMenuHCommands.Count; ++i)
					{
						MenuItem mi = new MenuItem();
						mi.Header = HelpMenuHCommands[i];
						mi.Tag = i + 100;
						mi.Click += OnManual;
						mih.Items.Add(mi);
					}
					MenuItem mis = new MenuItem();
					mis.Header = Xlator.X("Spänning");
					miManual.Items.Add(mis);
					for (int i = 0; i < HelpMenuSCommands.Count; ++i)
					{
						MenuItem mi = new MenuItem();
						mi.Header = HelpMenuSCommands[i];
						mi.Tag = i + 200;
						mi.Click += OnManual;
						mis.Items.Add(mi);
					}
					MenuItem mif = new MenuItem();
					mif.Header = Xlator.X("Fukt");
					miManual.Items.Add(mif);
					for (int i = 0; i < HelpMenuFCommands.Count; ++i)
					{
						MenuItem mi = new MenuItem();
						mi.Header = HelpMenuFCommands[i];
						mi.Tag = i + 300;
						mi.Click += OnManual;
						mif.Items.Add(mi);
					}
					MenuItem mim = new MenuItem();
					mim.Header = Xlator.X("Material");
					miManual.Items.Add(mim);
					for (int i = 0; i < HelpMenuMCommands.Count; ++i)
					{
						MenuItem mi = new MenuItem();
						mi.Header = HelpMenuMCommands[i];
						mi.Tag = i + 400;
						mi.Click += OnManual;
						mim.Items.Add(mi);
					}
				}

				// file open..., with any valid material DB file
				ofd = new OpenFileDialog();
				// The filter accepts every registered DB type. DefaultExt comes from the
				// YoungConcrete entry, and First throws if no such entry is registered.
				ofd.CheckFileExists = true;
				ofd.Multiselect = false;
				ofd.InitialDirectory = ExecEnvData.Instance.MtrlPath;
				ofd.Filter = MDBFactory.AllFilesFilter;
				// Extension for new/save file
				ofd.DefaultExt = MDBFactory.ListDBTypes.First(x => x.DBType == MDBTypeEnum.YoungConcrete).Ext;


				// Set before the command-line file is tried, so a failed open still leaves setup
				// marked as done.
				firstExecuted = true;
				// command line execution...
				if (CmdLineFileName != null && CmdLineFileName != "")
				{
					try
					{
						UCMaterialDatabaseAbs matDbUC = DatabaseDocFactory.DBFromFile(CmdLineFileName);
						matDbUC.CertDataMain = CertData;
						TabItem ti = new TabItem();
						matDbUC.ParentTabItem = ti;
						ti.Content = matDbUC;
						tbcFiles.Items.Add(ti);
						ti.IsSelected = true;

					}
					catch (RecoverableException ex)
					{
						MessageBox.Show(ex.Message, Xlator.XI("5adad009-b415-4688-809e-baa04efb4e7e", "Öppna"), MessageBoxButton.OK);
						File.WriteAllText(ExecEnvData.Instance.WorkPath + "\\PPBMEErrorLog.txt", ex.GetRecStackTrace());
					}
					// read the save inital dir from the DB file name.

					FileInfo fiDB = new FileInfo(CmdLineFileName);
					// Runs whether or not the open succeeded, so the next Open dialog starts in
					// that file's folder.
					ofd.InitialDirectory = fiDB.DirectoryName;
				}
			}
		}

		private void OnExit(object sender, RoutedEventArgs e)
		{
			MainWindow.Close();
		}

		private void New_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// choose dialog for material database types
			DlgChooseFromList<MDBFactory.DBTypeInfo> dlg = new DlgChooseFromList<MDBFactory.DBTypeInfo>();
			dlg.Owner = Window.GetWindow(this);
			// Lists every registered type except NotYetDefined; cancelling the dialog returns
			// without adding a tab.
			dlg.ItemList = MDBFactory.ListDBTypes.Where(x => x.DBType != MDBTypeEnum.NotYetDefined);
			dlg.Title = Xlator.XI("48d393dc-abc8-4e6a-98a6-5fc7c9b2a1ba", "Välj typ för ny materialdatabas");
			dlg.ShowDialog();
			if (dlg.DialogResult != true) return;
			UCMaterialDatabaseAbs matDbUC = DatabaseDocFactory.DBFromType(dlg.ChosenItem.DBType); 
			matDbUC.CertDataMain = CertData;
			TabItem ti = new TabItem();
			matDbUC.ParentTabItem = ti;
			ti.Content = matDbUC;
			tbcFiles.Items.Add(ti);
			// Unlike the open paths, the new tab is focused rather than explicitly selected.
			ti.Focus();
		}

		private void Open_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// Clears the previous choice so the dialog does not preselect it.
			ofd.FileName = "";
			if (ofd.ShowDialog() != true) return;
			try
			{
				UCMaterialDatabaseAbs matDbUC = DatabaseDocFactory.DBFromFile(ofd.FileName);
				matDbUC.CertDataMain = CertData;
				TabItem ti = new TabItem();
				matDbUC.ParentTabItem = ti;
				ti.Content = matDbUC;
				tbcFiles.Items.Add(ti);
				ti.IsSelected = true;
			}
			catch (RecoverableException ex)
			{
				MessageBox.Show(ex.Message, Xlator.XI("dfdd3895-1190-477a-92a8-04801ea36211", "Öppna"), MessageBoxButton.OK);
				// Same handling as the command-line open: show the message and overwrite the error
				// log.
				File.WriteAllText(ExecEnvData.Instance.WorkPath + "\\PPBMEErrorLog.txt", ex.GetRecStackTrace());
			}
			// add path to the open Dialog history.
			FileInfo fiDB = new FileInfo(ofd.FileName);
			// Also runs after a failed open, since ofd.FileName still holds the chosen path.
			ofd.InitialDirectory = fiDB.DirectoryName;
		}

		public bool CanClose()
		{
			// Stops at the first document that refuses, so later documents are not asked. With no
			// tabs it returns true.
			foreach (TabItem ti in tbcFiles.Items)
			{
				if (((UCMaterialDatabaseAbs)ti.Content).CanClose() == false) return false;
			}
			return true;
		}

		private void Close_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// The selected document may veto closing. After removal the last tab is selected, and
			// the index becomes -1 once none remain.
			if (((UCMaterialDatabaseAbs)((TabItem)tbcFiles.SelectedItem).Content).CanClose() == false) return;
			tbcFiles.Items.Remove(tbcFiles.SelectedItem);
			tbcFiles.SelectedIndex = tbcFiles.Items.Count - 1;
		}

		private void Close_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			// Close is offered only while a tab is selected, which the cast in Close_Executed
			// relies on.
			e.CanExecute = tbcFiles.SelectedItem != null;
		}

		private void Save_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// The selected document handles saving itself, including any file dialog and its own
			// CanExecute rules.
			UCMaterialDatabaseAbs cDoc = tbcFiles.SelectedContent as UCMaterialDatabaseAbs;
			if (cDoc != null) cDoc.Save_Executed(sender, e);
		}

		private void Save_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			// Guards against a CanExecute query arriving before the named tab control field is
			// assigned.
			if (tbcFiles == null) { e.CanExecute = false; return; }
			UCMaterialDatabaseAbs cDoc = tbcFiles.SelectedContent as UCMaterialDatabaseAbs;
			if (cDoc == null) { e.CanExecute = false; return; }
			// The document sets e.CanExecute itself.
			cDoc.Save_CanExecute(sender, e);
		}

		private void SaveAs_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			UCMaterialDatabaseAbs cDoc = tbcFiles.SelectedContent as UCMaterialDatabaseAbs;
			if (cDoc != null) cDoc.SaveAs_Executed(sender, e);
		}

		private void SaveSigned_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			UCMaterialDatabaseAbs cDoc = tbcFiles.SelectedContent as UCMaterialDatabaseAbs;
			if (cDoc != null) cDoc.SaveSigned_Executed(sender, e);
		}

		private void AnyDBAction_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			if (tbcFiles == null) { e.CanExecute = false; return; }
			// Enables actions that only need some selected document, with no further condition.
			UCMaterialDatabaseAbs cDoc = tbcFiles.SelectedContent as UCMaterialDatabaseAbs;
			e.CanExecute = cDoc != null;
		}

		private void OnAbout(object sender, RoutedEventArgs e)
		{
			// Does nothing when the host has supplied no about handler.
			if (OnAboutDel != null) OnAboutDel();
		}

		private void OnManual(object sender, RoutedEventArgs e)
		{
			if (OnManualDel == null) return;
			MenuItem mi = sender as MenuItem;
			if (mi == null) return;
			if (mi.Tag == null) return;
			// The Tag is the boxed int set in OnLoaded. For example, the third item in the group
			// that OnLoaded fills from HelpMenuMCommands gives 2 + 400 = 402.
			int i = (int)mi.Tag;
			OnManualDel(i);

		}
	}
}
