/*
 * Hosts the main calculation view. It owns the current ConcreteMix document, its file name and its
 * saved state, and runs the file menu's new, open, save, save-as and close commands. Every
 * document switch goes through ChangeOfDocument, which broadcasts MNDocumentChange, hands the mix
 * to the four child page controls and rebuilds them via SetupControls. DirtyStatusChanged keeps
 * the window title and the Save items in step with Mix.Dirty. Edits from child controls arrive
 * through MyNotify and edits from the notes box through its TextChanged handler, and both mark the
 * mix dirty. OnLoaded must run before any file command, because it creates the open and save
 * dialogs.
 */
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlCalcGUIWPF
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Windows;
   using System.Windows.Controls;
   using System.Windows.Input;
   using System.Windows.Media;
   using Microsoft.Win32;
   using TELVINO.ConTeSt.MiscGUIWPF;
   using TELVINO.ConTeSt.MtrlCalcBO;
   using TELVINO.ConTeSt.Problem;

   /// <summary>
   /// Логика взаимодействия для UCMainCalcWindow.xaml
   /// </summary>
   public partial class UCMainCalcWindow : MyUC, IProblemProvider
   {
      /// <summary>
      /// Делегат для команды меню без параметров.
      /// </summary>
      public delegate void OnMenuDel();
      /// <summary>
      /// Делегат для команды меню с целым параметром.
      /// </summary>
      public delegate void OnMenuIntDel(int i);

      /// <summary>
      /// Главное окно программы.
      /// </summary>
      public Window MainWindow { get; set; }
      /// <summary>
      /// Ссылка на объект с данными.
      /// </summary>
      /// <remarks>Во время первой неудачной загрузки останется равным <c>null</c>.</remarks>
      public ConcreteMix Mix { get; private set; } = null;

      /// <summary>
      /// Set on the first Loaded event so the one-time setup in OnLoaded is not repeated. WPF
      /// raises Loaded again whenever the control is re-added to a visual tree.
      /// </summary>
      private bool firstExecuted = false;

      #region Пути для файлов и диалоговых окон.

      /// <summary>
      /// Static, so the counter is shared by every instance and keeps rising for the whole process.
      /// Successive new documents get the suffixes 1, 2, 3 and so on.
      /// </summary>
      private static int noNameCount = 1;
      /// <summary>
      /// Created in OnLoaded, not in the constructor. Until then OnOpen and OnSaveAs cannot use
      /// them.
      /// </summary>
      private OpenFileDialog ofd;
      private SaveFileDialog sfd;

      #endregion

      /// <summary>
      /// Если ненулевой - командная строка указывает имя для входного документа 
      /// (на запуске).
      /// </summary>
      public string CmdLineFileName { get; set; }
      /// <summary>
      /// Должен быть не <c>null</c>, чтобы вывести команду в меню 
      /// <see cref="miAbout"/>.
      /// </summary>
      public OnMenuDel OnAboutDel { get; set; }
      /// <summary>
      /// Должен быть не <c>null</c>, чтобы вывести команду в меню 
      /// <see cref="miManual"/>.
      /// </summary>
      public OnMenuIntDel OnManualDel { get; set; }
      /// <summary>
      /// Команды для отдельных страниц справки, кроме страниц, 
      /// доступных из «контекстно-зависимой» справки.
      /// </summary>
      public List<string> HelpMenuCommands { get; set; }
      /// <summary>
      /// Команды для страниц справки, доступных из «контекстно-зависимой» 
      /// справки.
      /// </summary>
      public List<string> HelpMenuHCommands { get; set; }
      /// <summary>
      /// Команды для страниц справки, доступных из «контекстно-зависимой» 
      /// справки.
      /// </summary>
      public List<string> HelpMenuSCommands { get; set; }
      /// <summary>
      /// Команды для страниц справки, доступных из «контекстно-зависимой» 
      /// справки.
      /// </summary>
      public List<string> HelpMenuFCommands { get; set; }
      /// <summary>
      /// Команды для страниц справки, доступных из «контекстно-зависимой» 
      /// справки.
      /// </summary>
      public List<string> HelpMenuMCommands { get; set; }
      /// <summary>
      /// Имя последнего файла, открытого или созданного, если не 
      /// <c>null</c> или не <c>""</c>. Считается не <c>null</c>.
      /// </summary>
      public string DocFileName { get; private set; }
      /// <summary>
      /// Какой-либо документ был открыт/создан/сохранен со времени запуска 
      /// программы.
      /// </summary>
      public bool EverSaved { get; private set; }
      /// <summary>
      /// Признак показа цветной полосы с утилизированным цветом.
      /// </summary>
      public bool StyleColorBarIsVisible
      {
         // IsVisible reports whether the bar is actually rendered, which also depends on its
         // ancestors. It can therefore read false after the setter stored Visible.
         get { return this.rctStyleColorBar.IsVisible; }
         set
         {
            // Hidden, not Collapsed, so the bar keeps its layout space while invisible.
            this.rctStyleColorBar.Visibility =
              value ? Visibility.Visible : Visibility.Hidden;
         }
      }
      /// <summary>
      /// Фактический цвет полосы с утилизированными стилями.
      /// </summary>
      public Brush StyleColorBarBrushFill
      {
         get { return this.rctStyleColorBar.Fill; }
         set { this.rctStyleColorBar.Fill = value; }
      }

      /// <summary>
      /// Keeps the original tab header texts so EnableHeat and EnableFccRed can restore a header
      /// after replacing it with the "not used" text.
      /// </summary>
      string[] pageTitles;

      public UCMainCalcWindow ( )
      {
         this.Mix = null;
         TELVINOReleaseCheck.Control();

         this.InitializeComponent ();

         // Registers this control as the problem provider and as the parent of the four page
         // controls. The page controls then reach it through MyNotify and MNSendAll.
         this.PProvider = this;
         this.ucMatStr.MNSetParent(this);
         this.ucHeat.MNSetParent(this);
         this.ucFccRedGetFccRed.MNSetParent(this);
         this.ucResults.MNSetParent(this);

         this.Background = StylingPreferences.BkgBrushMain;
         this.gridUserArea.Background = StylingPreferences.BkgBrushUserArea;
         this.gridMsgArea.Background = StylingPreferences.BkgBrushMsgArea;

         // Menu headers, tool tips and tab texts are all taken from Xlator.XI. The second argument
         // is the text passed with each key.
         this.miFile.Header =
            Xlator.XI("e2a4b579-e18f-48e4-abdb-3a0232cab335", "_Arkiv");
         this.miNew.Header =
            Xlator.XI("c3ca8fa8-0607-4f7c-ac7a-243db237bbb6", "_Nytt..."); 
         this.miOpen.Header =
            Xlator.XI("51449a7e-5e60-4cee-9184-83a29dd9eeb5", "_Öppna...");
         this.miSave.Header =
            Xlator.XI("0f45d271-9dcf-426d-afb6-6f5e639af807", "_Spara...");
         this.miSaveAs.Header =
            Xlator.XI("53559c7d-9d9d-40c9-b7f9-5a20624ef724", "Spara s_om...");
         this.miClose.Header =
            Xlator.XI("017327ce-c3ec-41e7-9a13-e8a00c2fc8c8", "S_täng");
         this.miPrefs.Header =
            Xlator.XI("8360e632-e2d5-469a-b58f-051d5b1f9274", "_Inställningar...");
         this.miExit.Header =
            Xlator.XI("f19dd39f-a0db-4ea3-8182-de078def0818", "_Avsluta");
         this.miHelp.Header =
            Xlator.XI("1e7e89b1-f94f-49c0-b141-1d935708c1fd", "_Hjälp");
         this.miAbout.Header =
            Xlator.XI("aedc4217-6396-46a5-848a-7f43f5cfb831", "_Om...");

         this.buNew.ToolTip =
            Xlator.XI("fc34eaf0-4d76-4081-934d-075d50b1962d", "Nytt...");
         this.buOpen.ToolTip =
            Xlator.XI("0962a4d2-db6a-4c22-9ebb-227adeea0f57", "Öppna...");
         this.buSave.ToolTip =
            Xlator.XI("bc630799-4a19-424a-ac1f-850101d8b5ed", "Spara");

         this.tblMatStr.Text =
            Xlator.XI("5f19e69d-32f4-4a45-8cf7-fb3f9bc5de99",
            "Mognad och referenshållfasthet");
         this.tblHeat.Text =
            Xlator.XI("7b0b082c-91d8-4f93-ad3a-44dcd28e266c", "Värme");
         this.tblStrRed.Text =
            Xlator.XI("b735dfd6-238f-4714-a52e-c48e9b1b0a91",
            "Reduktion av hållfasthet");
         this.tblResults.Text =
            Xlator.XI("f3877e36-acd6-48fd-b462-314e3c8596bd", "Resultat");

         this.tblNotes.Text =
            Xlator.XI("765226cc-9c07-4674-bfe1-c9810641501c", "Anteckningar");
         this.tblMessages.Text =
            Xlator.XI("d020f3b2-28e5-445e-9c92-c22265a23a83", "Meddelanden");
         this.tblErrors.Text =
            Xlator.XI("cdd6615c-d746-47ea-b08c-c326a09613f6", "pluralis", "Fel");

         // The array is sized from the tab control's item count, but only the first four entries
         // are filled. Entries 1 and 2 are the ones read back when the heat and strength-reduction
         // pages are switched on or off.
         this.pageTitles = new string[this.tabCtrlMain.Items.Count];
         this.pageTitles[0] = this.tblMatStr.Text;
         this.pageTitles[1] = this.tblHeat.Text;
         this.pageTitles[2] = this.tblStrRed.Text;
         this.pageTitles[3] = this.tblResults.Text;
      }

      private void OnLoaded(object sender, RoutedEventArgs e)
      {
         // All of the work below happens once per instance, on the first Loaded event.
         if (!this.firstExecuted)
         {
            this.firstExecuted = true;

            // Вывод команд в меню справки.
            if (this.OnManualDel == null || this.HelpMenuCommands == null)
            {
               // The help manual entry is hidden entirely when either the callback or the general
               // list is missing.
               this.miManual.Visibility = Visibility.Collapsed;
            }
            else
            {
               // Each item's Tag carries the number that OnManual passes to OnManualDel. General
               // pages are numbered from 0, and each group gets its own base: 100, 200, 300 and
               // 400. For example, the third entry of the HelpMenuSCommands group gets Tag 202.
               // The bases keep the groups apart only while each list has fewer than 100 entries.
               for (int i = 0; i < this.HelpMenuCommands.Count; i++)
               {
                  MenuItem mi = new MenuItem();
                  mi.Header = this.HelpMenuCommands[i];
                  mi.Tag = i;
                  mi.Click += this.OnManual;
                  this.miManual.Items.Add(mi);
               }

               MenuItem miHGrp = new MenuItem();
               miHGrp.Header = Xlator.X("Hållfasthet");
               this.miManual.Items.Add(miHGrp);
               for (int i = 0; i < this.HelpMenuHCommands.Count; i++)
               {
                  MenuItem mi = new MenuItem();
                  mi.Header = this.HelpMenuHCommands[i];
                  mi.Tag = i + 100;
                  mi.Click += this.OnManual;
                  miHGrp.Items.Add(mi);
               }

               MenuItem miSGrp = new MenuItem();
               miSGrp.Header = Xlator.X("Spänning");
               this.miManual.Items.Add(miSGrp);
               for (int i = 0; i < this.HelpMenuSCommands.Count; i++)
               {
                  MenuItem mi = new MenuItem();
                  mi.Header = this.HelpMenuSCommands[i];
                  mi.Tag = i + 200;
                  mi.Click += this.OnManual;
                  miSGrp.Items.Add(mi);
               }

               MenuItem miFGrp = new MenuItem();
               miFGrp.Header = Xlator.X("Fukt");
               this.miManual.Items.Add(miFGrp);
               for (int i = 0; i < this.HelpMenuFCommands.Count; i++)
               {
                  MenuItem mi = new MenuItem();
                  mi.Header = this.HelpMenuFCommands[i];
                  mi.Tag = i + 300;
                  mi.Click += this.OnManual;
                  miFGrp.Items.Add(mi);
               }

               MenuItem miMGrp = new MenuItem();
               miMGrp.Header = Xlator.X("Material");
               this.miManual.Items.Add(miMGrp);
               for (int i = 0; i < this.HelpMenuMCommands.Count; i++)
               {
                  MenuItem mi = new MenuItem();
                  mi.Header = this.HelpMenuMCommands[i];
                  mi.Tag = i + 400;
                  mi.Click += this.OnManual;
                  miMGrp.Items.Add(mi);
               }
            }

            // Both dialogs start in the work path and use the calculation file filter and default
            // extension. The save dialog also restores the current directory after closing.
            this.ofd = new OpenFileDialog();
            this.ofd.InitialDirectory = ExecEnvData.Instance.WorkPath;
            this.ofd.Filter = ExecEnvData.Instance.CalcFileFilter;
            this.ofd.DefaultExt = ExecEnvData.Instance.CalcFileDefExt;

            this.sfd = new SaveFileDialog();
            this.sfd.CheckPathExists = true;
            this.sfd.InitialDirectory = ExecEnvData.Instance.WorkPath;
            this.sfd.Filter = ExecEnvData.Instance.CalcFileFilter;
            this.sfd.DefaultExt = ExecEnvData.Instance.CalcFileDefExt;
            this.sfd.FilterIndex = 1;
            this.sfd.RestoreDirectory = true;

            // A file named on the command line is opened exactly as OnOpen does it. The difference
            // is that the command-line name itself becomes DocFileName.
            if (this.CmdLineFileName != null && this.CmdLineFileName != "")
            {
               try
               {
                  Mouse.OverrideCursor = Cursors.Wait;
                  this.Open(this.CmdLineFileName);
                  // A document loaded from disk counts as saved, so a later Save writes back to
                  // the same file without asking for a name.
                  this.EverSaved = true;
                  if (this.Mix != null) this.Mix.SetSaved();
                  base.MNSendAll(new MNDocumentChange(), null);
                  // Subscribing to DirtyNotify lets changes made inside the mix refresh the title
                  // and Save items through DirtyStatusChanged.
                  if (Mix != null) Mix.DirtyNotify += DirtyStatusChanged;
                  this.DocFileName = this.CmdLineFileName;
                  ChangeOfDocument();
                  // Later open and save dialogs start in the folder of the file just loaded.
                  this.ofd.InitialDirectory =
                     Path.GetDirectoryName(this.CmdLineFileName);
                  this.sfd.InitialDirectory =
                     Path.GetDirectoryName(this.CmdLineFileName);
                  Mouse.OverrideCursor = null;
               }
               catch(RecoverableException)
               {
                  Mouse.OverrideCursor = null;
               }
            }

            // Runs whether or not a file was loaded, so the child pages and the title are set up
            // even when no document is open.
            this.SetupControls();

            this.DirtyStatusChanged();
         }
      }

      private void OnNew(object sender, RoutedEventArgs e)
      {
         // CanClose may ask to save the current document. If the user cancels there, nothing
         // changes.
         if (!this.CanClose(Xlator.XI("a19f8144-713d-4b27-94d2-9d541b803d9d", "Nytt")))
            return;

         // The old document is dropped and the UI cleared before the structure dialog opens.
         // Cancelling the dialog therefore leaves no document open.
         this.Mix = null;
         this.DocFileName = "";
         ChangeOfDocument();

         var dlg = new DlgMixStructure();
         dlg.Owner = this.MainWindow;
         if (dlg.ShowDialog() != true) return;

         // The new name is the text from Xlator.XI followed by the counter, then the counter is
         // incremented. No file exists yet, so EverSaved is false and the first Save is redirected
         // to Save As.
         this.DocFileName = Xlator.XI("869e4237-819b-4e99-b38b-b4d0fa800dc6",
            "Namnlös") + noNameCount++;
         this.Mix = new ConcreteMix(dlg.CMStruct, this.DocFileName);
         this.EverSaved = false;

         base.MNSendAll(new MNDocumentChange(), null);
         if (Mix != null) Mix.DirtyNotify += DirtyStatusChanged;
         ChangeOfDocument();
      }

      private void OnOpen(object sender, RoutedEventArgs e)
      {
         if (!this.CanClose(Xlator.XI("c87a85cd-0183-4ce8-b517-0b9943041f48", "Öppna")))
            return;

         // As in OnNew, the current document is cleared first. A cancelled dialog or a failed read
         // ends with no document open.
         this.Mix = null;
         this.DocFileName = "";
         ChangeOfDocument();

         if (this.ofd.ShowDialog(this.MainWindow) == true)
         {
            // DocFileName is set before reading, so after a failed read it still holds the chosen
            // path while Mix stays null.
            this.DocFileName = this.ofd.FileName;
            try
            {
               Mouse.OverrideCursor = Cursors.Wait;
               this.Open(this.DocFileName);
               this.EverSaved = true;
               if (this.Mix != null) this.Mix.SetSaved();
               base.MNSendAll(new MNDocumentChange(), null);
               if (Mix != null) Mix.DirtyNotify += DirtyStatusChanged;
               ChangeOfDocument();
               this.ofd.InitialDirectory =
                  Path.GetDirectoryName(this.DocFileName);
               this.sfd.InitialDirectory =
                  Path.GetDirectoryName(this.DocFileName);
               Mouse.OverrideCursor = null;
            }
            catch (RecoverableException)
            {
               Mouse.OverrideCursor = null;
            }
         }
      }

      private void OnSave(object sender, RoutedEventArgs e)
      {
         // A document that was never written to disk has no real file name yet, so Save behaves
         // like Save As.
         if (!this.EverSaved)
         {
            this.OnSaveAs(sender, e);
            return;
         }

         try
         {
            Mouse.OverrideCursor = Cursors.Wait;
            this.Save(this.DocFileName);
            this.EverSaved = true;
            // SetSaved runs only after Save returned without throwing. A failed write therefore
            // leaves the mix dirty.
            this.Mix.SetSaved();
            this.DirtyStatusChanged();
            Mouse.OverrideCursor = null;
         }
         catch (RecoverableException)
         {
            Mouse.OverrideCursor = null;
         }
      }

      private void OnSaveAs(object sender, RoutedEventArgs e)
      {
         // A cancelled dialog returns with the document unchanged and still dirty.
         if (sfd.ShowDialog(this.MainWindow) != true)
         {
            return;
         }

         try
         {
            Mouse.OverrideCursor = Cursors.Wait;
            this.Save(sfd.FileName);
            // The document takes the new name only after the write succeeds. A failed Save As
            // keeps the old name.
            this.DocFileName = sfd.FileName;
            this.EverSaved = true;
            this.Mix.SetSaved();
            this.DirtyStatusChanged();
            Mouse.OverrideCursor = null;
         }
         catch (RecoverableException)
         {
            Mouse.OverrideCursor = null;
         }
      }

      private void OnClose(object sender, RoutedEventArgs e)
      {
         if (!this.CanClose(Xlator.XI("200c603e-c879-4250-892d-6a3ea1b14228", "Stäng"))) return;

         // Same clearing sequence as at the start of OnNew and OnOpen, without opening anything
         // afterwards.
         this.Mix = null;
         this.DocFileName = "";
         ChangeOfDocument();
         this.DirtyStatusChanged();
      }

      private void OnPrefs(object sender, RoutedEventArgs e)
      {
         // The structure dialog needs an open document to edit.
         if (this.Mix == null)
            return;

         var dlg = new DlgMixStructure();
         // The dialog is preloaded with the current structure. The result is applied only when the
         // user confirms.
         dlg.CMStruct = this.Mix.AStructure;
         if (dlg.ShowDialog() != true)
            return;

         // After the structure changes, the children are told through MNNewMixStructure, the pages
         // are rebuilt, and the document is marked as changed.
         this.Mix.SetNewStructure(dlg.CMStruct);
         MNSendAll(new MNNewMixStructure(), null);
         this.SetupControls();
         this.Mix.SetDirty();
         this.DirtyStatusChanged();
      }

      private void OnExit(object sender, RoutedEventArgs e)
      {
         this.MainWindow.Close();
      }

      private void OnAbout(object sender, RoutedEventArgs e)
      {
         if (this.OnAboutDel != null)
            OnAboutDel();
      }

      private void OnManual(object sender, RoutedEventArgs e)
      {
         if (this.OnManualDel == null)
            return;

         // The menu index comes from the Tag set in OnLoaded. Items without a Tag are ignored.
         MenuItem mi = sender as MenuItem;
         if (mi == null) return;
         if (mi.Tag == null) return;
         int i = (int)mi.Tag;
         this.OnManualDel(i);
      }

      /// <summary>
      /// Возвращает <c>false</c>, если открыт документ и запрошенную операцию 
      /// следует прервать.
      /// </summary>
      /// <param name="operation">Что происходит (для запросов о сохранении).</param>
      public bool CanClose(string operation = null)
      {
         // With no document open there is nothing to lose, so the operation may proceed.
         if (this.Mix == null) return true;

         if (operation == null) operation = Xlator.XI("80da6775-1b89-4913-94be-48d55d150f91", "Avsluta");
         // The prompt repeats while the mix is still dirty. Yes calls OnSave, which may show Save
         // As. If that dialog is cancelled or the write fails, the mix stays dirty and the
         // question is asked again. Only a successful save, No, or Cancel ends the loop.
         while (this.Mix.Dirty)
         {
            MessageBoxResult rc = MessageBox.Show(
              string.Format(Xlator.XI("e7a23796-c9e2-410d-8e92-ce7c4939c7d6",
              "{0} är ändrat.Spara?"), this.DocFileName),
              operation, MessageBoxButton.YesNoCancel);
            if (rc == MessageBoxResult.Cancel) return false;
            // No lets the operation go ahead and discards the unsaved changes.
            if (rc == MessageBoxResult.No) return true;
            this.OnSave(null, null);
         }
         return true;
      }

      /// <summary>
      /// Disabling the heat page replaces its tab header with a "not used" text that wraps the
      /// original title. Enabling it restores the stored title.
      /// </summary>
      private void EnableHeat(bool enable)
      {
         this.ucHeat.IsEnabled = enable;
         if (enable)
         {
            this.tblHeat.Text = this.pageTitles[1];
         }
         else
         {
            this.tblHeat.Text = string.Format(Xlator.XI("8452232d-ab1b-451c-bc0d-870b6a1d5258", "- ej använd ({0}) -"), this.pageTitles[1]);
         }
      }

      /// <summary>
      /// The same scheme as EnableHeat, applied to the strength-reduction page and the title stored
      /// at index 2.
      /// </summary>
      private void EnableFccRed(bool enable)
      {
         this.ucFccRedGetFccRed.IsEnabled = enable;
         if (enable)
         {
            this.tblStrRed.Text = this.pageTitles[2];
         }
         else
         {
            this.tblStrRed.Text = string.Format(Xlator.XI("7e62f7ba-c4c3-4a69-b230-f0196089ad6d", "- ej använd ({0}) -"), this.pageTitles[2]);
         }
      }

      private void Open(string fileName)
      {
         try
         {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, 
              FileAccess.Read, FileShare.Read))
            {
               // The reader returns an untyped object, and Mix is assigned only if it is a
               // ConcreteMix. For any other object Mix keeps its earlier value, which all callers
               // have left null.
               object o = MtrlCalcBO.SerialContextInit.csMtrlCalc.CreateReader(fs).ReadObject();
               if (o is ConcreteMix)
                  this.Mix = (ConcreteMix)o;
               fs.Close();
            }
         }
         catch(UnrecoverableException)
         {
            throw;
         }
         catch(RecoverableException)
         {
            throw;
         }
         catch(Exception ex)
         {
            throw new RecoverableException(string.Format(Xlator.XI("70b091f1-7385-487d-942a-62615fc8f395",
                                "Kan inte läsa från {0}"), fileName), ex);
         }
      }

      private void Save(string filename)
      {
         try
         {
            // FileMode.Create truncates an existing file, and FileShare.Read lets other readers
            // open it during the write.
            using (FileStream fs = new FileStream(filename, FileMode.Create, 
              FileAccess.Write, FileShare.Read))
            {
               // The mix takes its name from the target file. For example, saving to a file whose
               // name without extension is "wall" stores MixName "wall".
               this.Mix.MixName = Path.GetFileNameWithoutExtension(filename);
               Serialization.SerialWriter sw = 
                  MtrlCalcBO.SerialContextInit.csMtrlCalc.CreateWriter(fs);
               sw.WriteObject(this.Mix);
               sw.Close();
               fs.Close();
            }
         }
         catch(UnrecoverableException)
         {
            throw;
         }
         catch(RecoverableException)
         {
            throw;
         }
         catch(Exception ex)
         {
            // Any failure not already in the Recoverable/Unrecoverable scheme is wrapped in a
            // RecoverableException naming the file, matching Open.
            throw new RecoverableException(string.Format(Xlator.XI("9d61b467-6afe-4fa7-836b-af14974ec934",
                "Kan inte spara till {0}"), filename), ex);
         }
      }

      /// <summary>
      /// Rebuilds the window title and the Save/Save As enablement from Mix and Mix.Dirty. It must
      /// be called after every change to either.
      /// </summary>
      private void DirtyStatusChanged()
      {
         if (this.Mix == null)
         {
            // With no document the title is just the program name, and both save commands are
            // disabled.
            if (ExecEnvData.Instance != null && MainWindow != null)
            this.MainWindow.Title = ExecEnvData.Instance.MtrlCalcExeName;
            this.miSave.IsEnabled = false;
            this.miSaveAs.IsEnabled = false;
         }
         else
         {
            this.miSaveAs.IsEnabled = true;
            FileInfo fi = new FileInfo(this.DocFileName);
            // A dirty document shows an asterisk after its name and enables Save. For example, a
            // dirty file named wall gives "wall* - " followed by the program name.
            if (this.Mix.Dirty)
            {
               this.MainWindow.Title = 
                Path.GetFileNameWithoutExtension(this.DocFileName) + "* - "
                + ExecEnvData.Instance.MtrlCalcExeName;
               this.miSave.IsEnabled = true;
            }
            else
            {
               this.MainWindow.Title = 
                 Path.GetFileNameWithoutExtension(this.DocFileName) + " - "
                 + ExecEnvData.Instance.MtrlCalcExeName;   
               this.miSave.IsEnabled = false;
            }
         }
      }
      /// <summary>
      /// Central step after Mix is replaced or cleared. It notifies all children, refreshes the
      /// title, passes the new mix (possibly null) to each page, and rebuilds the controls.
      /// </summary>
      private void ChangeOfDocument()
      {
         this.MNSendAll(new MNDocumentChange(), null);
         DirtyStatusChanged();
         this.ucMatStr.SetNewMix(Mix);
         this.ucHeat.SetNewMix(Mix);
         this.ucFccRedGetFccRed.SetNewMix(Mix);
         this.ucResults.SetNewMix(Mix);

         this.SetupControls();
      }

      /// <summary>
      /// Child pages report edits here. The mix is marked dirty and the title updated before the
      /// notification continues to the base class.
      /// </summary>
      public override void MyNotify(MyNotification notif, MyUC source)
      {
         this.Mix.SetDirty();
         this.DirtyStatusChanged();
         base.MyNotify (notif, source);
      }

      /// <summary>
      /// Every page is told to re-read the mix structure even when no document is open. Page
      /// enabling, notes, messages and errors are refreshed only when a mix exists.
      /// </summary>
      private void SetupControls()
      {
         this.ucMatStr.NewMixStructure();
         this.ucHeat.NewMixStructure();
         this.ucFccRedGetFccRed.NewMixStructure();
         this.ucResults.NewMixStructure();

         // With no mix, this returns before the notes, messages and error lists are touched.
         if (this.Mix == null) return;

         // The heat and strength-reduction pages are enabled only when the structure marks them as
         // UTCalc.
         this.EnableHeat(
           this.Mix.AStructure.UsedHeat == ConcreteMixStruct.UsedType.UTCalc);
         this.EnableFccRed(
           this.Mix.AStructure.UsedFccRed == ConcreteMixStruct.UsedType.UTCalc);
         SetupNotes();
         UpdateMessages();
         // Errors are filled after messages. When both lists have entries, the errors tab ends up
         // with focus.
         UpdateErrors();
      }

      public void UpdateErrors()
      {
         this.lbErrors.Items.Clear();
         if (this.Mix == null)
         {
            return;
         }
         foreach(var s in this.Mix.Errors)
         {
            this.lbErrors.Items.Add(s);
         }
         // The errors tab is brought forward only when there is at least one error.
         if ( this.Mix.Errors.Count > 0) this.tiErrors.Focus();
      }

      public void UpdateMessages()
      {
         this.lbMessages.Items.Clear();
         if (this.Mix == null)
         {
            return;
         }
         foreach(var s in this.Mix.Messages)
         {
            this.lbMessages.Items.Add(s);
         }
         // The messages tab takes focus when the mix has any messages.
         if ( this.Mix.Messages.Count > 0) this.tiMessages.Focus();
      }

      /// <summary>
      /// Loads the mix notes into the box, or clears and disables the box when no document is open.
      /// </summary>
      private void SetupNotes()
      {
         if (this.Mix == null)
         {
            this.tbxNotes.Text = "";
            this.tbxNotes.IsEnabled = false;
            return;
         }

         // Setting Text raises tbxNotes_TextChanged. The equality check there stops this
         // programmatic load from marking the mix dirty.
         this.tbxNotes.Text = this.Mix.Notes;
         this.tbxNotes.IsEnabled = true;
      }

      private void tbxNotes_TextChanged(object sender, 
        TextChangedEventArgs e)
      {
         if (this.Mix == null)
            return;

         // Ignoring unchanged text keeps a freshly loaded document clean. Only real user edits
         // reach SetDirty.
         if (this.Mix.Notes.Equals(this.tbxNotes.Text))
            return;

         this.Mix.Notes = tbxNotes.Text;
         this.Mix.SetDirty();
         this.DirtyStatusChanged();
      }

   }
}
