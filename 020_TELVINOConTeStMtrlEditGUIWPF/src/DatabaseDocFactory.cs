using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    public static class DatabaseDocFactory
    {
        public static UCMaterialDatabasePelsania DBFromFile(string filename)
        {
            return UCMaterialDatabasePelsania.For(DocFromFile(filename));
        }

        public static UCMaterialDatabasePelsania DBFromType(MDBTypeEnum dbtype)
        {
            return UCMaterialDatabasePelsania.For(DocFromType(dbtype));
        }

        /// <summary>
        /// Reads a database file into its document; a signed file is opened unsigned, unless it
        /// holds confidential materials, which are refused.
        /// </summary>
        public static DatabaseDocPelsania DocFromFile(string filename)
        {
            object fullDB;
            try
            {
                // Restore from FileStream in order to not leave FileStream open.
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    fullDB = SerialContextInit.scMaterials.CreateReader(fs).ReadObject();
                    fs.Close();
                }
            }
            catch (UnrecoverableException) { throw; }
            catch (RecoverableException) { throw; }
            catch (Exception ex) { throw new RecoverableException(string.Format(Xlator.XI("1c8d6dd0-ce33-495b-bedd-163fb3b7b963", "Kan inte läsa {0}"), filename), ex); }

            if (fullDB is MConvFormworkDB)
            {
                DatabaseDoc<MPelsaniaInsLayer, MConvFormworkDB> dbDoc;
                if (((MConvFormworkDB)fullDB).HasSignedData)
                {
                    if (((MConvFormworkDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MConvFormworkDB>((MConvFormworkDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MConvFormworkDB>((MConvFormworkDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MCoolingPipeDB)
            {
                DatabaseDoc<MPelsaniaInsLayer, MCoolingPipeDB> dbDoc;
                if (((MCoolingPipeDB)fullDB).HasSignedData)
                {
                    if (((MCoolingPipeDB)fullDB).HasConfidentialData)
                    { 
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MCoolingPipeDB>((MCoolingPipeDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MCoolingPipeDB>((MCoolingPipeDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MCoveringDB)
            {
                DatabaseDoc<MPelsaniaInsLayer, MCoveringDB> dbDoc;
                if (((MCoveringDB)fullDB).HasSignedData)
                {
                    if (((MCoveringDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MCoveringDB>((MCoveringDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MCoveringDB>((MCoveringDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MNRFormworkDB)
            {
                DatabaseDoc<MPelsaniaInsLayer, MNRFormworkDB> dbDoc;
                if (((MNRFormworkDB)fullDB).HasSignedData)
                {
                    if (((MNRFormworkDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MNRFormworkDB>((MNRFormworkDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MNRFormworkDB>((MNRFormworkDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MGenInsLayersDB)
            {
                DatabaseDoc<MPelsaniaInsLayer, MGenInsLayersDB> dbDoc;
                if (((MGenInsLayersDB)fullDB).HasSignedData)
                {
                    if (((MGenInsLayersDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MGenInsLayersDB>((MGenInsLayersDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MGenInsLayersDB>((MGenInsLayersDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MGroundDB)
            {
                DatabaseDoc<MPelsaniaNonHydratingMaterial, MGroundDB> dbDoc;
                if (((MGroundDB)fullDB).HasSignedData)
                {
                    if (((MGroundDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MGroundDB>((MGroundDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MGroundDB>((MGroundDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MInsMtrlDB)
            {
                DatabaseDoc<MPelsaniaNonHydratingMaterial, MInsMtrlDB> dbDoc;
                if (((MInsMtrlDB)fullDB).HasSignedData)
                {
                    if (((MInsMtrlDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MInsMtrlDB>((MInsMtrlDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MInsMtrlDB>((MInsMtrlDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MOldConcreteDB)
            {
                DatabaseDoc<MPelsaniaNonHydratingMaterial, MOldConcreteDB> dbDoc;
                if (((MOldConcreteDB)fullDB).HasSignedData)
                {
                    if (((MOldConcreteDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MOldConcreteDB>((MOldConcreteDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MOldConcreteDB>((MOldConcreteDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MSteelDB)
            {
                DatabaseDoc<MPelsaniaNonHydratingMaterial, MSteelDB> dbDoc;
                if (((MSteelDB)fullDB).HasSignedData)
                {
                    if (((MSteelDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MSteelDB>((MSteelDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MSteelDB>((MSteelDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MYoungConcreteDB)
            {
                DatabaseDoc<MPelsaniaYoungConcrete, MYoungConcreteDB> dbDoc;
                if (((MYoungConcreteDB)fullDB).HasSignedData)
                {
                    if (((MYoungConcreteDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaYoungConcrete, MYoungConcreteDB>((MYoungConcreteDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaYoungConcrete, MYoungConcreteDB>((MYoungConcreteDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MSurfaceLayerMEDB)
            {
                DatabaseDoc<MPelsaniaSurfaceLayerME, MSurfaceLayerMEDB> dbDoc;
                if (((MSurfaceLayerMEDB)fullDB).HasSignedData)
                {
                    if (((MSurfaceLayerMEDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaSurfaceLayerME, MSurfaceLayerMEDB>((MSurfaceLayerMEDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaSurfaceLayerME, MSurfaceLayerMEDB>((MSurfaceLayerMEDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MSLGlueMEDB)
            {
                DatabaseDoc<MPelsaniaSLGlueME, MSLGlueMEDB> dbDoc;
                if (((MSLGlueMEDB)fullDB).HasSignedData)
                {
                    if (((MSLGlueMEDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaSLGlueME, MSLGlueMEDB>((MSLGlueMEDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaSLGlueME, MSLGlueMEDB>((MSLGlueMEDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MScreedPrimerMEDB)
            {
                DatabaseDoc<MPelsaniaScreedPrimerME, MScreedPrimerMEDB> dbDoc;
                if (((MScreedPrimerMEDB)fullDB).HasSignedData)
                {
                    if (((MScreedPrimerMEDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaScreedPrimerME, MScreedPrimerMEDB>((MScreedPrimerMEDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaScreedPrimerME, MScreedPrimerMEDB>((MScreedPrimerMEDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MScreedMEDB)
            {
                DatabaseDoc<MPelsaniaNonHydratingMaterialME, MScreedMEDB> dbDoc;
                if (((MScreedMEDB)fullDB).HasSignedData)
                {
                    if (((MScreedMEDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterialME, MScreedMEDB>((MScreedMEDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterialME, MScreedMEDB>((MScreedMEDB)fullDB, filename);
                }
                return dbDoc;
            }
            else
            {
                throw new RecoverableException(string.Format(Xlator.XI("da8a25ab-f2f2-4c20-a36f-5ddf06158910", "{0} är inte en läsbar materialdatabas."), filename));
            }
        }

        public static DatabaseDocPelsania DocFromType(MDBTypeEnum dbtype)
        {
            switch (dbtype)
            {
                case MDBTypeEnum.ConventionalFormwork:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MConvFormworkDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MConvFormworkDB>(new MConvFormworkDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.CoolingPipes:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MCoolingPipeDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MCoolingPipeDB>(new MCoolingPipeDB());
                        return dbDoc;
                    }                
                case MDBTypeEnum.Covering:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MCoveringDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MCoveringDB>(new MCoveringDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.NonremovableFormwork:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MNRFormworkDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MNRFormworkDB>(new MNRFormworkDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.GenInsLayers:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MGenInsLayersDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MGenInsLayersDB>(new MGenInsLayersDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.Ground:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterial, MGroundDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MGroundDB>(new MGroundDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.Insulation:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterial, MInsMtrlDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MInsMtrlDB>(new MInsMtrlDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.OldConcrete:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterial, MOldConcreteDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MOldConcreteDB>(new MOldConcreteDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.Steel:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterial, MSteelDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MSteelDB>(new MSteelDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.YoungConcrete:
                    {
                        DatabaseDoc<MPelsaniaYoungConcrete, MYoungConcreteDB> dbDoc = new DatabaseDoc<MPelsaniaYoungConcrete, MYoungConcreteDB>(new MYoungConcreteDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.SurfaceLayerME:
                    {
                        DatabaseDoc<MPelsaniaSurfaceLayerME, MSurfaceLayerMEDB> dbDoc = new DatabaseDoc<MPelsaniaSurfaceLayerME, MSurfaceLayerMEDB>(new MSurfaceLayerMEDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.SLGlueME:
                    {
                        DatabaseDoc<MPelsaniaSLGlueME, MSLGlueMEDB> dbDoc = new DatabaseDoc<MPelsaniaSLGlueME, MSLGlueMEDB>(new MSLGlueMEDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.ScreedPrimerME:
                    {
                        DatabaseDoc<MPelsaniaScreedPrimerME, MScreedPrimerMEDB> dbDoc = new DatabaseDoc<MPelsaniaScreedPrimerME, MScreedPrimerMEDB>(new MScreedPrimerMEDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.Screed:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterialME, MScreedMEDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterialME, MScreedMEDB>(new MScreedMEDB());
                        return dbDoc;
                    }
                default: return null;
            }
        }
    }
}
