using System.Windows.Input;

namespace TELVINO.ConTeSt.MiscGUIWPF;

/// <summary>
/// Shared routed commands. Windows bind them with CommandBindings; each name is used both as the
/// text and as the command name.
/// </summary>
static public class MiscGUICommands
{
    /// <summary>
    /// Create a new item.
    /// </summary>
    static private RoutedUICommand newitem = new RoutedUICommand("NewItem", "NewItem", typeof(MiscGUICommands));

    /// <summary>
    /// Create a new item based on the selected item.
    /// </summary>
    static private RoutedUICommand newitembasedon = new RoutedUICommand("NewItemBasedOn", "NewItemBasedOn", typeof(MiscGUICommands));

    /// <summary>
    /// Import a new item.
    /// </summary>
    static private RoutedUICommand importitem = new RoutedUICommand("ImportItem", "ImportItem", typeof(MiscGUICommands));

    /// <summary>
    /// Delete the item.
    /// </summary>
    static private RoutedUICommand deleteitem = new RoutedUICommand("DeleteItem", "DeleteItem", typeof(MiscGUICommands));

    /// <summary>
    /// Move the item up one step.
    /// </summary>
    static private RoutedUICommand upitem = new RoutedUICommand("UpItem", "UpItem", typeof(MiscGUICommands));

    /// <summary>
    /// Move the item down one step.
    /// </summary>
    static private RoutedUICommand downitem = new RoutedUICommand("DownItem", "DownItem", typeof(MiscGUICommands));

    /// <summary>
    /// Print the selected item.
    /// </summary>
    static private RoutedUICommand print = new RoutedUICommand("Print", "Print", typeof(MiscGUICommands));

    /// <summary>
    /// Generate a report for the selected item.
    /// </summary>
    static private RoutedUICommand generatereport = new RoutedUICommand("GenerateReport", "GenerateReport", typeof(MiscGUICommands));

    /// <summary>
    /// Show the page size dialog.
    /// </summary>
    static private RoutedUICommand pagesize = new RoutedUICommand("PageSize", "PageSize", typeof(MiscGUICommands));

    /// <summary>
    /// Read-only accessors, so every binding and source refers to the same command instance.
    /// </summary>
    static public RoutedUICommand NewItem { get { return newitem; } }
    static public RoutedUICommand NewItemBasedOn { get { return newitembasedon; } }
    static public RoutedUICommand ImportItem { get { return importitem; } }
    static public RoutedUICommand DeleteItem { get { return deleteitem; } }
    static public RoutedUICommand UpItem { get { return upitem; } }
    static public RoutedUICommand DownItem { get { return downitem; } }
    static public RoutedUICommand Print { get { return print; } }
    static public RoutedUICommand GenerateReport { get { return generatereport; } }
    static public RoutedUICommand PageSize { get { return pagesize; } }
}
