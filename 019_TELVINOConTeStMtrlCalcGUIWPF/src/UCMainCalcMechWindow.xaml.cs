/*
 * Hosts the mechanical concrete-mix calculator as a WPF user control that owns the current
 * ConcreteMixMech document, its file name and its saved state, and passes that document to seven
 * page controls. The menu handlers that replace the document first ask CanClose, then drop the old
 * mix, create or read a new one, broadcast MNDocumentChange, subscribe to the mix's DirtyNotify,
 * and call ChangeOfDocument so every page, the window title and the menus follow the new document.
 * Files are read and written through the csMtrlCalc serial context, and any other read or write
 * failure is rewrapped as RecoverableException, which the handlers catch to reset the wait cursor.
 * OnLoaded must run before any file menu handler because it creates the four file dialogs.
 */
using System.Windows;

using System.Windows.Automation.Peers;

using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.MiscGUIWPF;
using TELVINO.ConTeSt.MtrlCalcBO;
using static TELVINO.ConTeSt.MtrlCalcBO.Notifies;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using TELVINO.ConTeSt.Serialization;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
	/// <summary>
	/// Interaction logic for UCMainCalcMechWindow.xaml
	/// </summary>
	public partial class UCMainCalcMechWindow : MyMechUC,IMechProblemProvider
	{
	
	#region Declarations
		/// <summary>
		/// Static, so each New or Import in the process gets its own untitled number; the
		/// post-increment means the first one gets 1 and the next gets 2.
		/// </summary>
		private static int noNameCount = 1;

		/// <summary>
		/// Keeps OnLoaded's one-time setup from running again, since WPF can raise Loaded more than
		/// once for the same control.
		/// </summary>
		private bool firstExecuted = false;
		/// <summary>
		/// The four dialogs stay null until OnLoaded; ofd and sfd use the mechanical file filter,
		/// and ifd and efd use the plain calculator filter.
		/// </summary>
		private OpenFileDialog ofd;
		private SaveFileDialog sfd;
		private OpenFileDialog ifd;
		private SaveFileDialog efd;

		/// <summary>
		/// Holds the tab captions as first set, so EnableHeat and EnableFccRed can restore a
		/// caption or wrap it; indexes follow tab order.
		/// </summary>
		string[] pageTitles;
		
	#endregion Declarations

	#region PropAndDel
		/// <summary>
		/// Owner of the dialogs and the window whose title DirtyStatusChanged rewrites; OnExit
		/// closes it.
		/// </summary>
		public System.Windows.Window MainWindow { get; set; }

		public ConcreteMixMech MixMech { get; private set; }

		/// <summary>
		/// Same object as MixMech, typed as its ConcreteMix base; the pages that take only the base
		/// mix are given this.
		/// </summary>
		public ConcreteMix Mix
        {
            get { return MixMech; }
        }

        /// <summary>
        /// Must be set before the control loads; OnLoaded opens this file when it is neither null
        /// nor empty.
        /// </summary>
        public string CmdLineFileName { get; set; }

		public delegate void OnMenuDel();
		public OnMenuDel OnAboutDel { get; set; }

		public delegate void OnMenuIntDel(int i);
		/// <summary>
		/// Called with the index of the clicked entry in HelpMenuCommands; if either this or the
		/// list is null, the Manual menu is hidden.
		/// </summary>
		public OnMenuIntDel OnManualDel { get; set; }
		public List<string> HelpMenuCommands { get; set; }
	#endregion PropAndDel

	#region AccessProp
		/// <summary>
		/// Holds a file path after Open or Save, an untitled name after New or Import, and an empty
		/// string when there is no document.
		/// </summary>
		public string DocFileName { get; private set; }

		/// <summary>
		/// Stays false until the document has a file on disk; while false, OnSave goes to OnSaveAs
		/// to ask for a path.
		/// </summary>
		public bool EverSaved { get; private set; }

	#endregion AccessProp

	#region Methods
	#region Constructors
        /// <summary>
        /// Starts with no document (MixMech null), links every page control to this one as its
        /// parent, applies the styling brushes and sets the captions.
        /// </summary>
        public UCMainCalcMechWindow()
        {
            MixMech = null;

            TELVINOReleaseCheck.Control();

            InitializeComponent();

            PProvider = this;
			PMechProvider = this;

            ucMatStr.MNSetParent(this);
            ucHeat.MNSetParent(this);
            ucFccRedGetFccRed.MNSetParent(this);
            ucCreep.MNSetParent(this);
            ucFreeMovement.MNSetParent(this);
            ucStress.MNSetParent(this);
            ucResults.MNSetParent(this);

            this.Background = StylingPreferences.BkgBrushMain;
            gridUserArea.Background = StylingPreferences.BkgBrushUserArea;
            gridMsgArea.Background = StylingPreferences.BkgBrushMsgArea;


            miFile.Header = Xlator.XI("c56aabf5-8728-4d9b-97d8-f34d1f6365d0","_Arkiv");
            miNew.Header = Xlator.XI("4cfa5c36-2b95-45ec-8548-d9723cb13d1b", "_Nytt...");
            miOpen.Header = Xlator.XI("22fe8968-8c73-461b-af99-6609da0e62c8", "_Öppna...");
            miSave.Header = Xlator.XI("8c6e7576-1c3c-48a5-91a9-ec6a45b5d457", "_Spara...");
            miSaveAs.Header = Xlator.XI("d7f8a94e-4024-4aa6-9468-2221b2689da5", "Spara s_om...");
            miImport.Header = Xlator.XI("e33927df-b3af-4902-8a31-68d8894ab913", "I_mportera...");
            miExport.Header = Xlator.XI("e251261a-2a28-48d3-87c5-096975d32800", "_Exportera...");
            miClose.Header = Xlator.XI("3b92f134-65a3-4fac-9e93-5988ad85b8ca", "S_täng");
            miPrefs.Header = Xlator.XI("bea0fef6-2ca4-4e0b-a84a-5aeaf5773242", "_Inställningar...");
            miExit.Header = Xlator.XI("54af452d-37b1-4575-9520-81e4d922550f", "_Avsluta");

            miHelp.Header = Xlator.XI("1b6e95f2-18ca-4421-91d6-853b96e4d6f9", "_Hjälp");
            miAbout.Header = Xlator.XI("da085436-bde3-412b-9e14-8120402b3e46", "_Om...");

            buNew.ToolTip = Xlator.XI("21e01f48-69f4-4c5a-8212-adc2371bad26", "Nytt...");
            buOpen.ToolTip = Xlator.XI("bb30150d-54fe-4bd9-9899-5ee9c3d7f815", "Öppna...");
            buSave.ToolTip = Xlator.XI("b644dbe0-1238-4f2a-ba61-53e15965c6e3", "Spara");

            tblMatStr.Text = Xlator.XI("0e93dd80-944c-47c6-8c40-83a532a75c3e", "Mognad och referenshållfasthet");
            tblHeat.Text = Xlator.XI("21ec43ba-891b-4149-8513-0b012949eed9", "Värme");
            tblStrRed.Text = Xlator.XI("2f78f64c-25e0-42b6-9d88-a195f16ba088", "Reduktion av hållfasthet");
            tblCreep.Text = Xlator.XI("9648b433-25ab-4077-acb1-e1c2cabcbe7a", "Krypning");
            tblFreeMovement.Text = Xlator.XI("4ebdea0e-ab04-42be-8169-66efc890592c", "Frirörelse");
            tblStress.Text = Xlator.XI("4f8b5534-9bf9-412f-9692-cec7d1a078d0", "Spänning");
            tblResults.Text = Xlator.XI("034e5722-388e-47f6-8b3b-6bc744db69e1", "Resultat");
            tblNotes.Text = Xlator.XI("b1e9ff91-1816-462e-a8cb-4955a0171553", "Anteckningar");
            tblMessages.Text = Xlator.XI("47f3734e-1bc8-4203-af15-6f86ea400963", "Meddelanden");
            tblErrors.Text = Xlator.XI("72bbdb52-025f-4457-ac7b-353ab46b4807", "pluralis", "Fel");

            // The array is sized from the tab count, but the seven assignments assume at least
            // seven tabs in this order; with fewer they throw IndexOutOfRangeException.
            pageTitles = new string[tabCtrlMain.Items.Count];
			pageTitles[0] = tblMatStr.Text;
			pageTitles[1] = tblHeat.Text;
			pageTitles[2] = tblStrRed.Text;
			pageTitles[3] = tblCreep.Text;
			pageTitles[4] = tblFreeMovement.Text;
			pageTitles[5] = tblStress.Text;
			pageTitles[6] = tblResults.Text;
        }

		private void OnLoaded(object sender, RoutedEventArgs e)
        {
			if (!firstExecuted)
            {
				firstExecuted = true;

				// Each added item stores its list index in Tag, which OnManual reads back as an
				// int.
				if (OnManualDel == null || HelpMenuCommands == null)
					miManual.Visibility = Visibility.Collapsed;
				else
                {
					for(int i=0; i < HelpMenuCommands.Count; i++)
                    {
						MenuItem mi = new MenuItem();
						mi.Header = HelpMenuCommands[i];
						mi.Tag = i;
						mi.Click += OnManual;
						miManual.Items.Add(mi);
					}
				}

				ofd = new OpenFileDialog();
				ofd.InitialDirectory = ExecEnvData.Instance.WorkPath;
				ofd.Filter = ExecEnvData.Instance.CalcMechFileFilter;
				ofd.DefaultExt = ExecEnvData.Instance.CalcMechFileDefExt;

				sfd = new SaveFileDialog();
				sfd.CheckPathExists = true;
				sfd.InitialDirectory = ExecEnvData.Instance.WorkPath;
				sfd.Filter = ExecEnvData.Instance.CalcMechFileFilter;
				sfd.DefaultExt = ExecEnvData.Instance.CalcMechFileDefExt;
				sfd.FilterIndex = 1;
				sfd.RestoreDirectory = true;


				ifd = new OpenFileDialog();
				ifd.Title = Xlator.XI("bb24a8ac-49bd-4179-9257-cb770aab2b7c", "Importera från materialkalkylatorfil");
				ifd.InitialDirectory = ExecEnvData.Instance.WorkPath;
				ifd.Filter = ExecEnvData.Instance.CalcFileFilter;
				ifd.DefaultExt = ExecEnvData.Instance.CalcFileDefExt;

				efd = new SaveFileDialog();
				efd.Title = Xlator.XI("3cfad973-5165-4c4e-b59e-9ebc7c2bf801", "Exportera till materialkalkylatorfil");
				efd.CheckPathExists = true;
				efd.InitialDirectory = ExecEnvData.Instance.WorkPath;
				efd.Filter = ExecEnvData.Instance.CalcFileFilter;
				efd.DefaultExt = ExecEnvData.Instance.CalcFileDefExt;
				efd.FilterIndex = 1;
				efd.RestoreDirectory = true;

				// Matches OnOpen, and also points both mechanical dialogs at the opened file's
				// folder; on a RecoverableException the cursor is reset and the control starts
				// with no document.
				if (CmdLineFileName != null && CmdLineFileName != "")
				{
					try
					{
						Mouse.OverrideCursor = Cursors.Wait;
						Open(CmdLineFileName);
						EverSaved = true;
						// Marks the freshly read mix as clean so the title shows no asterisk.
						if (Mix != null) Mix.SetSaved();
						MNSendAll(new MNDocumentChange(), null);
						if (Mix != null) Mix.DirtyNotify += DirtyStatusChanged;
						DocFileName = CmdLineFileName;
						ChangeOfDocument();
						ofd.InitialDirectory = Path.GetDirectoryName(CmdLineFileName);
						sfd.InitialDirectory = Path.GetDirectoryName(CmdLineFileName);
						Mouse.OverrideCursor = null;
					}
					catch (RecoverableException)
					{
						Mouse.OverrideCursor = null;
					}
				}

				SetupControls();

				// Called for both cases, so the title and menu states are set even when no file
				// was opened.
				DirtyStatusChanged();
			}
		}
	#endregion Constructors

	#region Menu
		/// <summary>
		/// The old document is dropped before the dialog is shown, so cancelling the dialog leaves
		/// the control with no document.
		/// </summary>
		private void OnNew(object sender, RoutedEventArgs e)
		{
			if (!CanClose(Xlator.XI("59499805-5fb4-484a-b3c6-d744aaef76af", "Nytt")))
				return;

			MixMech = null;
			DocFileName = "";
			ChangeOfDocument();

			DlgMixStructureMech dlg = new DlgMixStructureMech();
			dlg.Owner = MainWindow;

			if (dlg.ShowDialog() != true)
				return;

			// Example: with noNameCount at 3 the name becomes that text followed by "3", and the
			// counter moves to 4.
			DocFileName = Xlator.XI("7ca56f6e-47fc-4bf9-92cf-e8de4487652c", "Namnlös") + noNameCount++;

			MixMech = new ConcreteMixMech(new ConcreteMixMechStruct(dlg.CMStruct), DocFileName);

			EverSaved = false;

            MNSendAll(new MNDocumentChange(), null);

			// Subscribing lets changes the mix reports itself update the title and the Save menu.
			if (Mix != null)
				Mix.DirtyNotify += DirtyStatusChanged;

			ChangeOfDocument();
		}

		private void OnOpen(object sender, RoutedEventArgs e)
		{
			if (!CanClose(Xlator.XI("70e79fb1-7529-4bd5-a411-7a0cd673cef8", "Öppna")))
				return;

			MixMech = null;
			DocFileName = "";
			ChangeOfDocument();

			// Cancelling here leaves the control empty, because the previous document was already
			// cleared.
			if (ofd.ShowDialog(MainWindow) != true)
				return;

			DocFileName = ofd.FileName;

			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				Open(DocFileName);

				EverSaved = true;
				// Open leaves MixMech null when the file holds something other than a
				// ConcreteMixMech, so each use of Mix here is guarded.
				if (Mix != null)
					Mix.SetSaved();

				MNSendAll(new MNDocumentChange(), null);

				if (Mix != null)
					Mix.DirtyNotify += DirtyStatusChanged;

				ChangeOfDocument();

				Mouse.OverrideCursor = null;
			}
			catch (RecoverableException)
			{
				Mouse.OverrideCursor = null;
				return;
			}
		}

		/// <summary>
		/// Saves to the current DocFileName only once the document has been saved or opened from
		/// disk; an untitled document is sent to OnSaveAs.
		/// </summary>
		private void OnSave(object sender, RoutedEventArgs e)
		{
			if (!EverSaved)
			{
				OnSaveAs(sender, e);
				return;
			}

			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				Save(DocFileName);

				EverSaved = true;
				Mix.SetSaved();

				DirtyStatusChanged();

				Mouse.OverrideCursor = null;
			}
			catch (RecoverableException)
			{
				Mouse.OverrideCursor = null;
				return;
			}
		}

		/// <summary>
		/// DocFileName changes only after Save returns, so a failed write keeps the previous name
		/// and the dirty state.
		/// </summary>
		private void OnSaveAs(object sender, RoutedEventArgs e)
		{
			if (sfd.ShowDialog(MainWindow) != true)
				return;

			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				Save(sfd.FileName);

				DocFileName = sfd.FileName;

				EverSaved = true;
				Mix.SetSaved();

				DirtyStatusChanged();

				Mouse.OverrideCursor = null;
			}
			catch (RecoverableException)
			{
				Mouse.OverrideCursor = null;
				return;
			}
		}

		/// <summary>
		/// Reads a plain calculator ConcreteMix and wraps it as a mechanical mix; the untitled name
		/// and EverSaved = false make the next Save ask for a new path, so the imported file is not
		/// overwritten.
		/// </summary>
		private void OnImport(object sender, RoutedEventArgs e)
		{
			if (!CanClose(Xlator.XI("0a214961-4c1e-48e0-97ae-afd113b38d8b", "Importera")))
				return;

			MixMech = null;
			DocFileName = "";
			ChangeOfDocument();

			if (ifd.ShowDialog(MainWindow) != true)
				return;

			DocFileName = ifd.FileName;

			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				Import(ifd.FileName);

				DocFileName = Xlator.XI("028ae49f-d711-414b-819b-d002e15550a3", "Namnlös") + noNameCount++;
				EverSaved = false;

				MNSendAll(new MNDocumentChange(), null);

				if (Mix != null)
					Mix.DirtyNotify += DirtyStatusChanged;

				ChangeOfDocument();

				Mouse.OverrideCursor = null;
			}
			catch (RecoverableException)
			{
				Mouse.OverrideCursor = null;
				return;
			}
		}

		/// <summary>
		/// Writes the current mix in the plain calculator format; DocFileName, EverSaved and the
		/// dirty state are left unchanged.
		/// </summary>
		private void OnExport(object sender, RoutedEventArgs e)
		{
			if (efd.ShowDialog(MainWindow) != true)
				return;

			try
			{
				Mouse.OverrideCursor = Cursors.Wait;

				Export(efd.FileName);

				Mouse.OverrideCursor = null;
			}
			catch (RecoverableException)
			{
				Mouse.OverrideCursor = null;
				return;
			}
		}

		/// <summary>
		/// After CanClose succeeds, clears the document and resets the title and the save menus to
		/// the no-document state.
		/// </summary>
		private void OnClose(object sender, RoutedEventArgs e)
		{
			if (!CanClose(Xlator.XI("f2d2271b-7d58-4aa3-96fb-9a3a0c04b399", "Stäng")))
				return;

			MixMech = null;
			DocFileName = "";
			ChangeOfDocument();

			DirtyStatusChanged();
		}

		/// <summary>
		/// Lets the user edit the current mix's structure; pages hear MNNewMixStructure before
		/// SetupControls rebuilds them, and the mix is marked dirty because its structure changed.
		/// </summary>
		private void OnPrefs(object sender, RoutedEventArgs e)
		{
			if (Mix == null)
				return;

			DlgMixStructureMech dlg = new DlgMixStructureMech();
			dlg.CMStruct = MixMech.AMechStructure;

			if (dlg.ShowDialog() != true)
				return;

			MixMech.SetNewStructure(new ConcreteMixMechStruct(dlg.CMStruct));
			MNSendAll(new MNNewMixStructure(), null);

			SetupControls();
			Mix.SetDirty();
			DirtyStatusChanged();
		}

		private void OnExit(object sender, RoutedEventArgs e)
		{
			MainWindow.Close();
		}

		private void OnAbout(object sender, RoutedEventArgs e)
		{
			if (OnAboutDel != null)
				OnAboutDel.Invoke();
		}

		/// <summary>
		/// Silently ignores clicks from senders that are not a MenuItem or that have no Tag.
		/// </summary>
		private void OnManual(object sender, RoutedEventArgs e)
		{
			if (OnManualDel == null)
				return;

			MenuItem mi = sender as MenuItem;
			if (mi == null)
				return;

			if (mi.Tag == null)
				return;

			int i = (int)mi.Tag;

			OnManualDel.Invoke(i);
		}
	#endregion Menu

		/// <summary>
		/// Repeats the prompt while the mix stays dirty: Yes calls OnSave, and if that save is
		/// cancelled (for example in the Save As dialog) the mix is still dirty, so the question is
		/// asked again; No discards the changes and Cancel stops the caller.
		/// </summary>
		public bool CanClose(string operation = null)
		{
			if (Mix == null)
				return true;

			if (operation == null)
				operation = Xlator.XI("46150291-2acc-4b9a-89ba-c2a7bb45e008", "Avsluta");

			while (Mix.Dirty)
			{
				MessageBoxResult mbr = MessageBox.Show(string.Format(Xlator.XI("4592aaad-fa9c-423b-9a50-73851ead906b", "{0} är ändrat.Spara?"), DocFileName), operation, MessageBoxButton.YesNoCancel);

				if (mbr == MessageBoxResult.Cancel)
					return false;

				if (mbr == MessageBoxResult.No)
					return true;

				OnSave(null, null);
			}

			return true;
		}

		/// <summary>
		/// When disabled, the page is greyed out and its caption becomes the formatted text around
		/// pageTitles[1]; enabling restores the plain caption.
		/// </summary>
		void EnableHeat(bool enable)
		{
			ucHeat.IsEnabled = enable;

			if (enable)
				tblHeat.Text = pageTitles[1];
			else
				tblHeat.Text = string.Format(Xlator.XI("3f8688f7-ef40-4cbc-affc-f5b52e7b9cb7", "- ej använd ({0}) -"), pageTitles[1]);
		}

		void EnableFccRed(bool enable)
		{
			ucFccRedGetFccRed.IsEnabled = enable;

			if (enable)
				tblStrRed.Text = pageTitles[2];
			else
				tblStrRed.Text = string.Format(Xlator.XI("275717d6-13ad-41c4-81a3-fb2207a1fdc5", "- ej använd ({0}) -"), pageTitles[2]);

		}

		/// <summary>
		/// Reads one object and sets MixMech only if it is a ConcreteMixMech, otherwise MixMech is
		/// left as it was; Recoverable and Unrecoverable exceptions pass through, and any other
		/// exception becomes a RecoverableException naming the file.
		/// </summary>
		void Open(string fileName)
        {
			try
			{
				using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					object o = SerialContextInit.csMtrlCalc.CreateReader(fs).ReadObject();
					if (o is ConcreteMixMech)
						MixMech = (ConcreteMixMech)o;
					fs.Close();
				}
			}
			catch (UnrecoverableException)
			{
				throw;
			}
			catch (RecoverableException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new RecoverableException(string.Format(Xlator.XI("5dddc2cc-0572-47bd-9faa-8796b9f90df0","Kan inte läsa från {0}"), fileName), ex);
			}
		}

		/// <summary>
		/// Same as Open, but accepts a ConcreteMix and builds a new ConcreteMixMech from it.
		/// </summary>
		void Import(string fileName)
        {
			try
			{
				using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					object o = SerialContextInit.csMtrlCalc.CreateReader(fs).ReadObject();
					if (o is ConcreteMix)
						MixMech = new ConcreteMixMech((ConcreteMix)o);
					fs.Close();
				}
			}
			catch (UnrecoverableException)
			{
				throw;
			}
			catch (RecoverableException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new RecoverableException(string.Format(Xlator.XI("5688ca0f-df2e-4045-a331-e6ab6e094330","Kan inte läsa från {0}"), fileName), ex);
			}
		}

		/// <summary>
		/// Renames the mix after the target file before writing, so "C:\\x\\Beam.ext" stores the
		/// name "Beam"; FileMode.Create replaces an existing file.
		/// </summary>
		void Save(string filename)
		{
			try
			{
				using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					((ConcreteMix)MixMech).MixName = Path.GetFileNameWithoutExtension(filename);

					SerialWriter sw = SerialContextInit.csMtrlCalc.CreateWriter(fs);
					sw.WriteObject(MixMech);
					sw.Close();
					fs.Close();
				}
			}
			catch (UnrecoverableException)
			{
				throw;
			}
			catch (RecoverableException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new RecoverableException(string.Format(Xlator.XI("688954d8-a692-485e-9745-b3bc83954ddc","Kan inte spara till {0}"), filename), ex);
			}
		}
		
		void Export(string filename)
		{
			try
			{
				using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read))
				{
					// Builds a separate ConcreteMix from Mix and names it after the export file,
					// so the live document's MixName is not set here.
					ConcreteMix exMix = new ConcreteMix(Mix);
					exMix.MixName = Path.GetFileNameWithoutExtension(filename);

					SerialWriter sw = SerialContextInit.csMtrlCalc.CreateWriter(fs);
					sw.WriteObject(exMix);
					sw.Close();
					fs.Close();
				}
			}
			catch (UnrecoverableException)
			{
				throw;
			}
			catch (RecoverableException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new RecoverableException(string.Format(Xlator.XI("3dce9086-fa2f-468f-84f0-cd953e13ffa3","Kan inte spara till {0}"), filename), ex);
			}
		}

		/// <summary>
		/// With a mix, the title is the file name without extension, then "* - " if dirty or " - "
		/// if clean, then the program name; for example "Beam* - " plus the name. Save is enabled
		/// only while dirty.
		/// </summary>
		void DirtyStatusChanged()
		{
			if (Mix == null)
			{
				if (ExecEnvData.Instance != null && MainWindow != null)
					MainWindow.Title = ExecEnvData.Instance.MtrlCalcMechExeName;
				miSave.IsEnabled = false;
				miSaveAs.IsEnabled = false;
				miExport.IsEnabled = false;
				return;
			}

			miSaveAs.IsEnabled = miExport.IsEnabled = true;

			FileInfo fi = new FileInfo(DocFileName);

			if (Mix.Dirty)
			{
					MainWindow.Title = Path.GetFileNameWithoutExtension(DocFileName) + "* - " + ExecEnvData.Instance.MtrlCalcMechExeName;
				miSave.IsEnabled = true;
			}
			else
			{
				MainWindow.Title = Path.GetFileNameWithoutExtension(DocFileName) + " - " + ExecEnvData.Instance.MtrlCalcMechExeName;
				miSave.IsEnabled = false;
			}
		}

		/// <summary>
		/// Order matters: every page receives the new mix (or null) before SetupControls asks each
		/// page to rebuild for its structure. The creep, free-movement and stress pages take the
		/// mechanical type.
		/// </summary>
		void ChangeOfDocument()
		{
			MNSendAll(new MNDocumentChange(), null);

			DirtyStatusChanged();

			ucMatStr.SetNewMix(Mix);

			ucHeat.SetNewMix(Mix);

			ucFccRedGetFccRed.SetNewMix(Mix);

			ucCreep.SetNewMix(MixMech);
			ucFreeMovement.SetNewMix(MixMech);

			ucStress.SetNewMix(MixMech);

			ucResults.SetNewMix(Mix);

			SetupControls();
		}

        /// <summary>
        /// Any notification from a child page is treated as an edit, so the mix is marked dirty
        /// before the base class forwards it.
        /// </summary>
        public override void MyNotify(MyNotification notif, MyUC source)
        {
            Mix.SetDirty();
			DirtyStatusChanged();

			base.MyNotify(notif, source);
        }

        /// <summary>
        /// The pages are always told to rebuild, even with no mix; the enable flags, notes,
        /// messages and errors are set only when a mix exists.
        /// </summary>
        void SetupControls()
		{
			ucMatStr.NewMixStructure();

			ucHeat.NewMixStructure();

			ucFccRedGetFccRed.NewMixStructure();

			ucCreep.NewMixStructure();

			ucFreeMovement.NewMixStructure();

			ucStress.NewMixStructure();

			ucResults.NewMixStructure();

			if (Mix == null)
				return;

			// A page is active only when its structure setting is UTCalc.
			EnableHeat(Mix.AStructure.UsedHeat == ConcreteMixStruct.UsedType.UTCalc);

			EnableFccRed(Mix.AStructure.UsedFccRed == ConcreteMixStruct.UsedType.UTCalc);

			SetupNotes();

			UpdateMessages();

			UpdateErrors();
		}

		/// <summary>
		/// Rebuilds the list from Mix.Errors and moves focus to tiErrors when there is at least one
		/// error.
		/// </summary>
		public void UpdateErrors()
        {
			lbErrors.Items.Clear();

			if (Mix == null)
				return;

			foreach (string s in Mix.Errors)
			{
                lbErrors.Items.Add(s);
			}

			if (Mix.Errors.Count > 0)
			{
                tiErrors.Focus();
            }
		}

        /// <summary>
        /// Rebuilds the list from Mix.Messages and moves focus to tiMessages when there is at least
        /// one message.
        /// </summary>
        public void UpdateMessages()
		{
			lbMessages.Items.Clear();

			if (Mix == null)
				return;

			foreach (string s in Mix.Messages)
			{
                lbMessages.Items.Add(s);
			}

			if (Mix.Messages.Count > 0)
			{
                tiMessages.Focus();
            }
		}

		/// <summary>
		/// With no mix, the notes box is emptied and disabled so there is nowhere to type notes.
		/// </summary>
		void SetupNotes()
		{
			if (Mix == null)
			{
				tbxNotes.Text = "";
				tbxNotes.IsEnabled = false;
				return;
			}

			tbxNotes.Text = Mix.Notes;
			tbxNotes.IsEnabled = true;
		}

        private void tbxNotes_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
			if (Mix == null)
				return;

			// Setting the text in SetupNotes raises this handler too; because the text already
			// equals Mix.Notes, that does not mark the mix dirty.
			if (Mix.Notes.Equals(tbxNotes.Text))
				return;

			Mix.Notes = tbxNotes.Text;

			Mix.SetDirty();
			DirtyStatusChanged();
		}
        #endregion Methods
    }
}
