using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF.Properties
{
    /// <summary>
    /// Label texts that the moisture panels' XAML reads through x:Static; the same texts as the
    /// VariableHandler names that the code-behind sets once the panel is built.
    /// </summary>
    public static class ME2020Resources
    {
        public static string Name => Xlator.X("Namn");
        public static string Density => Xlator.X("Densitet");
        public static string HeatCap => Xlator.X("Värmekapacitivitet");
        public static string Lambda => Xlator.X("Värmekonduktivitet");
        public static string StartRF => Xlator.X("Start RF");
        public static string Z_moist => Xlator.X("Ångmotstånd");
        public static string Water_amount2 => Xlator.X("Vattenmängd");
        public static string SorpTransMatrix_Count => Xlator.X("Matrisdimension");
        public static string SorpTransMatrix_Curvature => Xlator.X("Meniskkrökning");
        public static string SorpTransMatrix_Fact => Xlator.X("Multiplikativ faktor");
        public static string SorpTransMatrix_Data => Xlator.X("Matris");
        public static string SorpTransMatrix_Edit => Xlator.X("Redigera...");
    }
}
