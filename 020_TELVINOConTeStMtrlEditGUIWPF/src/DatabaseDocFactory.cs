using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.MiscNoSer;

namespace TELVINO.ConTeSt.MtrlEditGUIWPF
{
    public static class DatabaseDocFactory
    {
        public static UCMaterialDatabaseAbs DBFromFile(string filename)
        {
            return UCMaterialDatabaseAbs.For(DocFromFile(filename));
        }

        public static UCMaterialDatabaseAbs DBFromType(MDBTypeEnum dbtype)
        {
            return UCMaterialDatabaseAbs.For(DocFromType(dbtype));
        }

        /// <summary>
        /// Reads a database file into its document; a signed file is opened unsigned, unless it
        /// holds confidential materials, which are refused.
        /// </summary>
        public static DatabaseDocAbs DocFromFile(string filename)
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
                DatabaseDoc<MAbsInsLayer, MConvFormworkDB> dbDoc;
                if (((MConvFormworkDB)fullDB).HasSignedData)
                {
                    if (((MConvFormworkDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsInsLayer, MConvFormworkDB>((MConvFormworkDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsInsLayer, MConvFormworkDB>((MConvFormworkDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MCoolingPipeDB)
            {
                DatabaseDoc<MAbsInsLayer, MCoolingPipeDB> dbDoc;
                if (((MCoolingPipeDB)fullDB).HasSignedData)
                {
                    if (((MCoolingPipeDB)fullDB).HasConfidentialData)
                    { 
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsInsLayer, MCoolingPipeDB>((MCoolingPipeDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsInsLayer, MCoolingPipeDB>((MCoolingPipeDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MCoveringDB)
            {
                DatabaseDoc<MAbsInsLayer, MCoveringDB> dbDoc;
                if (((MCoveringDB)fullDB).HasSignedData)
                {
                    if (((MCoveringDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsInsLayer, MCoveringDB>((MCoveringDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsInsLayer, MCoveringDB>((MCoveringDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MNRFormworkDB)
            {
                DatabaseDoc<MAbsInsLayer, MNRFormworkDB> dbDoc;
                if (((MNRFormworkDB)fullDB).HasSignedData)
                {
                    if (((MNRFormworkDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsInsLayer, MNRFormworkDB>((MNRFormworkDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsInsLayer, MNRFormworkDB>((MNRFormworkDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MGenInsLayersDB)
            {
                DatabaseDoc<MAbsInsLayer, MGenInsLayersDB> dbDoc;
                if (((MGenInsLayersDB)fullDB).HasSignedData)
                {
                    if (((MGenInsLayersDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsInsLayer, MGenInsLayersDB>((MGenInsLayersDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsInsLayer, MGenInsLayersDB>((MGenInsLayersDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MGroundDB)
            {
                DatabaseDoc<MAbsNonHydratingMaterial, MGroundDB> dbDoc;
                if (((MGroundDB)fullDB).HasSignedData)
                {
                    if (((MGroundDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MGroundDB>((MGroundDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MGroundDB>((MGroundDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MInsMtrlDB)
            {
                DatabaseDoc<MAbsNonHydratingMaterial, MInsMtrlDB> dbDoc;
                if (((MInsMtrlDB)fullDB).HasSignedData)
                {
                    if (((MInsMtrlDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MInsMtrlDB>((MInsMtrlDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MInsMtrlDB>((MInsMtrlDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MOldConcreteDB)
            {
                DatabaseDoc<MAbsNonHydratingMaterial, MOldConcreteDB> dbDoc;
                if (((MOldConcreteDB)fullDB).HasSignedData)
                {
                    if (((MOldConcreteDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MOldConcreteDB>((MOldConcreteDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MOldConcreteDB>((MOldConcreteDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MSteelDB)
            {
                DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB> dbDoc;
                if (((MSteelDB)fullDB).HasSignedData)
                {
                    if (((MSteelDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB>((MSteelDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB>((MSteelDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MYoungConcreteDB)
            {
                DatabaseDoc<MAbsYoungConcrete, MYoungConcreteDB> dbDoc;
                if (((MYoungConcreteDB)fullDB).HasSignedData)
                {
                    if (((MYoungConcreteDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsYoungConcrete, MYoungConcreteDB>((MYoungConcreteDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsYoungConcrete, MYoungConcreteDB>((MYoungConcreteDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MSurfaceLayerMEDB)
            {
                DatabaseDoc<MAbsSurfaceLayerME, MSurfaceLayerMEDB> dbDoc;
                if (((MSurfaceLayerMEDB)fullDB).HasSignedData)
                {
                    if (((MSurfaceLayerMEDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsSurfaceLayerME, MSurfaceLayerMEDB>((MSurfaceLayerMEDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsSurfaceLayerME, MSurfaceLayerMEDB>((MSurfaceLayerMEDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MSLGlueMEDB)
            {
                DatabaseDoc<MAbsSLGlueME, MSLGlueMEDB> dbDoc;
                if (((MSLGlueMEDB)fullDB).HasSignedData)
                {
                    if (((MSLGlueMEDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsSLGlueME, MSLGlueMEDB>((MSLGlueMEDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsSLGlueME, MSLGlueMEDB>((MSLGlueMEDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MScreedPrimerMEDB)
            {
                DatabaseDoc<MAbsScreedPrimerME, MScreedPrimerMEDB> dbDoc;
                if (((MScreedPrimerMEDB)fullDB).HasSignedData)
                {
                    if (((MScreedPrimerMEDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsScreedPrimerME, MScreedPrimerMEDB>((MScreedPrimerMEDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsScreedPrimerME, MScreedPrimerMEDB>((MScreedPrimerMEDB)fullDB, filename);
                }
                return dbDoc;
            }
            else if (fullDB is MScreedMEDB)
            {
                DatabaseDoc<MAbsNonHydratingMaterialME, MScreedMEDB> dbDoc;
                if (((MScreedMEDB)fullDB).HasSignedData)
                {
                    if (((MScreedMEDB)fullDB).HasConfidentialData)
                    {
                        throw new RecoverableException(string.Format(Xlator.X("{0} innehåller konfidentiella objekt."), filename));
                    }
                    else
                    {
                        dbDoc = new DatabaseDoc<MAbsNonHydratingMaterialME, MScreedMEDB>((MScreedMEDB)fullDB);
                        dbDoc.Database.SetUnsigned();
                    }
                }
                else
                {
                    dbDoc = new DatabaseDoc<MAbsNonHydratingMaterialME, MScreedMEDB>((MScreedMEDB)fullDB, filename);
                }
                return dbDoc;
            }
            else
            {
                throw new RecoverableException(string.Format(Xlator.XI("da8a25ab-f2f2-4c20-a36f-5ddf06158910", "{0} är inte en läsbar materialdatabas."), filename));
            }
        }

        public static DatabaseDocAbs DocFromType(MDBTypeEnum dbtype)
        {
            switch (dbtype)
            {
                case MDBTypeEnum.ConventionalFormwork:
                    {
                        DatabaseDoc<MAbsInsLayer, MConvFormworkDB> dbDoc = new DatabaseDoc<MAbsInsLayer, MConvFormworkDB>(new MConvFormworkDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.CoolingPipes:
                    {
                        DatabaseDoc<MAbsInsLayer, MCoolingPipeDB> dbDoc = new DatabaseDoc<MAbsInsLayer, MCoolingPipeDB>(new MCoolingPipeDB());
                        return dbDoc;
                    }                
                case MDBTypeEnum.Covering:
                    {
                        DatabaseDoc<MAbsInsLayer, MCoveringDB> dbDoc = new DatabaseDoc<MAbsInsLayer, MCoveringDB>(new MCoveringDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.NonremovableFormwork:
                    {
                        DatabaseDoc<MAbsInsLayer, MNRFormworkDB> dbDoc = new DatabaseDoc<MAbsInsLayer, MNRFormworkDB>(new MNRFormworkDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.GenInsLayers:
                    {
                        DatabaseDoc<MAbsInsLayer, MGenInsLayersDB> dbDoc = new DatabaseDoc<MAbsInsLayer, MGenInsLayersDB>(new MGenInsLayersDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.Ground:
                    {
                        DatabaseDoc<MAbsNonHydratingMaterial, MGroundDB> dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MGroundDB>(new MGroundDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.Insulation:
                    {
                        DatabaseDoc<MAbsNonHydratingMaterial, MInsMtrlDB> dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MInsMtrlDB>(new MInsMtrlDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.OldConcrete:
                    {
                        DatabaseDoc<MAbsNonHydratingMaterial, MOldConcreteDB> dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MOldConcreteDB>(new MOldConcreteDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.Steel:
                    {
                        DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB> dbDoc = new DatabaseDoc<MAbsNonHydratingMaterial, MSteelDB>(new MSteelDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.YoungConcrete:
                    {
                        DatabaseDoc<MAbsYoungConcrete, MYoungConcreteDB> dbDoc = new DatabaseDoc<MAbsYoungConcrete, MYoungConcreteDB>(new MYoungConcreteDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.SurfaceLayerME:
                    {
                        DatabaseDoc<MAbsSurfaceLayerME, MSurfaceLayerMEDB> dbDoc = new DatabaseDoc<MAbsSurfaceLayerME, MSurfaceLayerMEDB>(new MSurfaceLayerMEDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.SLGlueME:
                    {
                        DatabaseDoc<MAbsSLGlueME, MSLGlueMEDB> dbDoc = new DatabaseDoc<MAbsSLGlueME, MSLGlueMEDB>(new MSLGlueMEDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.ScreedPrimerME:
                    {
                        DatabaseDoc<MAbsScreedPrimerME, MScreedPrimerMEDB> dbDoc = new DatabaseDoc<MAbsScreedPrimerME, MScreedPrimerMEDB>(new MScreedPrimerMEDB());
                        return dbDoc;
                    }
                case MDBTypeEnum.Screed:
                    {
                        DatabaseDoc<MAbsNonHydratingMaterialME, MScreedMEDB> dbDoc = new DatabaseDoc<MAbsNonHydratingMaterialME, MScreedMEDB>(new MScreedMEDB());
                        return dbDoc;
                    }
                default: return null;
            }
        }
    }
}
