using System;
using System.Collections.Generic;
using System.Linq;
using TELVINO.ConTeSt.Misc;
using TELVINO.ConTeSt.FloatGeometry2D;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.Mesh
    {
    // Detta är en beskrivning av storleken på triangelsidorna i nätet.
    // Om isAuto == true så beräknas sidstorleken ta de geometriska elementens
    // storlekar, annars så anges storlekarna nedan manuellt.
    //
    // theSize är storleken i punkterna / TrinagelPunkter. Triangelhörn
    // theDist är avståndet från punkten som ska variera normalt till strukturbasen
    // theChangeRate är hur mycket godtyckligen tom Dist som storlken ska ändras.
    //
    //isOptional är en flagga som säger ifall storleksbeskrivningen är valbar eller obligatorisk
    [CanonicalTargetAttribute("A8FB6780-1D2E-4E86-B7E1-F77D3D37306C", Scope.SameVersion)]
    public class MHSizeSpec
        {
        private bool isAuto; //Gäller alla
        private bool isOptional; // gäller yttre nätet
        private bool isUsed;  //gäller yttre nätet
        private double theSize; // Gäller båda av manuell i g-kod
        private double theDist; //gäller båda
        private double theChangeRate; //gäller både
        // Den här används för att lagra maxstorleken av Size,
        // istället för att räkna ut varje gång ska rutnätsstorleken räkna ut detta
        // först och spara här och sedan när den vill använda metoden GetSize används
        // detta. Inget mer än MeshGenerator behöver veta om KMHSizeSpace finns
        [CanonicalExclude]
        private double maxSize;

        // Går det att generera automatiskt?
        public bool IsAuto
            {
            get { return isAuto; }
            set { isAuto = value; }
            }

        // Är denna nätmetodik valbar?
        public bool IsOptional
            {
            get { return isOptional; }
            }

        // Ska denna nätmetodik vara med?
        public bool IsUsed
            {
            get { return isUsed; }
            // Only optional specs can be switched off; setting this on a required spec is silently
            // ignored.
            set { if (isOptional) isUsed = value; }
            }

        public double Size
            {
            get { return theSize; }
            set { theSize = value; }
            }

        public double Dist
            {
            get { return theDist; }
            set { theDist = value; }
            }
        public double ChangeRate
            {
            get { return theChangeRate; }
            set { theChangeRate = value; }
            }

        // För deserialisering
        protected MHSizeSpec(CanonicalTargetAttribute ct) { }

        // Konstruktorn
        public MHSizeSpec( bool isopt = false, 
                           double s = 0.04, 
                           double dist = 0.2, 
                           double cr = 0.5,
                           bool isused = true)
            {
            theSize = s;
            theDist = dist;
            theChangeRate = cr;
            // Every new spec starts as automatic; manual mode must be chosen afterwards through
            // IsAuto.
            IsAuto = true;
            isOptional = isopt;
            isUsed = isused;
            }

        // Största storlek som finns i den här storlekssbeskrivningen
        // Den används bland annat för att bestämma valet av nätkonstruktormetod
        public double GetMaxSize(double oldmax = 0.0)
            {
            // A required spec always counts, even if isUsed is false; an optional one counts only
            // when used. Chain calls by passing the previous result as oldmax.
            if(isUsed || !isOptional)
                return Math.Max(Size, oldmax);
            else
                return oldmax; // Storleken är inte med, så den får inte bidra med maxstorlek.
            }

        // Denna används för att sätta den i metoden GetSize
        public void SetMaxSize(double max)
            {
            this.maxSize = max;
            }

       
        // GetSize beräknar storleken som triangelelementet ska göras på
        // enligt formeln i triangelgeneratorn
        // Detta beräknar på storlekarna i triangelpunkterna / trianglarna
        public double GetSize(GAbsPoint p, IGeometryItem geoItem)
            {
            // maxSize must be set through SetMaxSize before this is called; it is not serialized
            // and stays 0 on a fresh or deserialized object.
            double dist = geoItem.Distance(p);
            // Points within Dist of the item always get the base Size, whatever maxSize is.
            if (dist <= Dist)
                return Size;

            // Length of the ramp from the constant zone out to maxSize. Example: Size 0.04,
            // maxSize 0.24, ChangeRate 0.5, Dist 0.2 gives end 0.2 + 0.4 = 0.6. A zero ChangeRate
            // makes end infinite, or NaN when maxSize equals Size.
            double end = Dist + ((maxSize - Size) / ChangeRate);
            // Linear growth: at dist 0.4 in the example the size is 0.5 * 0.2 + 0.04 = 0.14,
            // reaching maxSize exactly at end.
            if (dist <= end)
                return ChangeRate * (dist - Dist) + Size;
            else
                return maxSize;
            }

        public void GetRepDescr(List<MIReportTextRow> listrows, int curtab)
            {
            // Unused specs add no rows at all, so the caller sees nothing for them in the report.
            if (!IsUsed)
                return;

            if (IsAuto)
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("34159b69-46d9-44aa-8121-d2600bafe8e9", "Automatisk"), curtab));
            else
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("c69d1b3f-a214-4bdb-8f9f-6b7fe4681dba", "Manuell"), curtab));
            if (IsOptional)
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("9fca42c7-a20b-4d5d-b69d-438950a56470", "Valbar"), curtab));
            else
                listrows.Add(MIReportTextRow.GetTextParagraph(Xlator.XI("7fda72c1-1dcc-43d7-9670-b273667e93c3", "Obligatorisk"), curtab));
            
            // Numbers are written with the unit of the matching variable, so the same formatting
            // applies as elsewhere in the report.
            listrows.Add(
                MIReportTextRow.GetTextParagraph(
                    string.Format("{0} : {1}",VariableHandler.Size.Name,  VariableHandler.Size.FormatWithUnit(Size)), curtab)
                    );

            listrows.Add(
                MIReportTextRow.GetTextParagraph(
                    string.Format("{0} : {1}", VariableHandler.SizeDist.Name, VariableHandler.SizeDist.FormatWithUnit(Dist)), curtab)
                    );

            listrows.Add(
                MIReportTextRow.GetTextParagraph(
                    string.Format("{0} : {1}", VariableHandler.SizeChangeRate.Name, VariableHandler.SizeChangeRate.FormatWithUnit(ChangeRate)), curtab)
                    );
            }
        }

	public static	class SerialContextInit
		{
		public static void Init( SerialContext sc)
			{
			// Registers every attributed class of this assembly, MHSizeSpec included, so it can be
			// serialized.
			sc.RegisterAttributedClasses(System.Reflection.Assembly.GetExecutingAssembly());
			}
		}
	}
