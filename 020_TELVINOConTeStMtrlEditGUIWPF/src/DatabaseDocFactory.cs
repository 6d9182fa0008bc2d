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
                return new UCMaterialDatabase<MPelsaniaInsLayer, MConvFormworkDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaInsLayer, MCoolingPipeDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaInsLayer, MCoveringDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaInsLayer, MNRFormworkDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaInsLayer, MGenInsLayersDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaNonHydratingMaterial, MGroundDB>() {DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaNonHydratingMaterial, MInsMtrlDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaNonHydratingMaterial, MOldConcreteDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaNonHydratingMaterial, MSteelDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaYoungConcrete, MYoungConcreteDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaSurfaceLayerME, MSurfaceLayerMEDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaSLGlueME, MSLGlueMEDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaScreedPrimerME, MScreedPrimerMEDB>() { DBDoc = dbDoc };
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
                return new UCMaterialDatabase<MPelsaniaNonHydratingMaterialME, MScreedMEDB>() { DBDoc = dbDoc };
            }
            else
            {
                throw new RecoverableException(string.Format(Xlator.XI("da8a25ab-f2f2-4c20-a36f-5ddf06158910", "{0} är inte en läsbar materialdatabas."), filename));
            }
        }

        public static UCMaterialDatabasePelsania DBFromType(MDBTypeEnum dbtype)
        {
            switch (dbtype)
            {
                case MDBTypeEnum.FORM:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MConvFormworkDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MConvFormworkDB>(new MConvFormworkDB());
                        return new UCMaterialDatabase<MPelsaniaInsLayer, MConvFormworkDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.CPIPE:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MCoolingPipeDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MCoolingPipeDB>(new MCoolingPipeDB());
                        return new UCMaterialDatabase<MPelsaniaInsLayer, MCoolingPipeDB>() { DBDoc = dbDoc };
                    }                
                case MDBTypeEnum.COVER:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MCoveringDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MCoveringDB>(new MCoveringDB());
                        return new UCMaterialDatabase<MPelsaniaInsLayer, MCoveringDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.NRFORM:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MNRFormworkDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MNRFormworkDB>(new MNRFormworkDB());
                        return new UCMaterialDatabase<MPelsaniaInsLayer, MNRFormworkDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.GENER:
                    {
                        DatabaseDoc<MPelsaniaInsLayer, MGenInsLayersDB> dbDoc = new DatabaseDoc<MPelsaniaInsLayer, MGenInsLayersDB>(new MGenInsLayersDB());
                        return new UCMaterialDatabase<MPelsaniaInsLayer, MGenInsLayersDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.GROUND:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterial, MGroundDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MGroundDB>(new MGroundDB());
                        return new UCMaterialDatabase<MPelsaniaNonHydratingMaterial, MGroundDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.MINFR:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterial, MInsMtrlDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MInsMtrlDB>(new MInsMtrlDB());
                        return new UCMaterialDatabase<MPelsaniaNonHydratingMaterial, MInsMtrlDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.OLDCC:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterial, MOldConcreteDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MOldConcreteDB>(new MOldConcreteDB());
                        return new UCMaterialDatabase<MPelsaniaNonHydratingMaterial, MOldConcreteDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.STELD:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterial, MSteelDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterial, MSteelDB>(new MSteelDB());
                        return new UCMaterialDatabase<MPelsaniaNonHydratingMaterial, MSteelDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.YOUNG:
                    {
                        DatabaseDoc<MPelsaniaYoungConcrete, MYoungConcreteDB> dbDoc = new DatabaseDoc<MPelsaniaYoungConcrete, MYoungConcreteDB>(new MYoungConcreteDB());
                        return new UCMaterialDatabase<MPelsaniaYoungConcrete, MYoungConcreteDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.SURFLAYER_ME:
                    {
                        DatabaseDoc<MPelsaniaSurfaceLayerME, MSurfaceLayerMEDB> dbDoc = new DatabaseDoc<MPelsaniaSurfaceLayerME, MSurfaceLayerMEDB>(new MSurfaceLayerMEDB());
                        return new UCMaterialDatabase<MPelsaniaSurfaceLayerME, MSurfaceLayerMEDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.SLGLUE_ME:
                    {
                        DatabaseDoc<MPelsaniaSLGlueME, MSLGlueMEDB> dbDoc = new DatabaseDoc<MPelsaniaSLGlueME, MSLGlueMEDB>(new MSLGlueMEDB());
                        return new UCMaterialDatabase<MPelsaniaSLGlueME, MSLGlueMEDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.SCRPRIM_ME:
                    {
                        DatabaseDoc<MPelsaniaScreedPrimerME, MScreedPrimerMEDB> dbDoc = new DatabaseDoc<MPelsaniaScreedPrimerME, MScreedPrimerMEDB>(new MScreedPrimerMEDB());
                        return new UCMaterialDatabase<MPelsaniaScreedPrimerME, MScreedPrimerMEDB>() { DBDoc = dbDoc };
                    }
                case MDBTypeEnum.SCREED_ME:
                    {
                        DatabaseDoc<MPelsaniaNonHydratingMaterialME, MScreedMEDB> dbDoc = new DatabaseDoc<MPelsaniaNonHydratingMaterialME, MScreedMEDB>(new MScreedMEDB());
                        return new UCMaterialDatabase<MPelsaniaNonHydratingMaterialME, MScreedMEDB>() { DBDoc = dbDoc };
                    }
                default: return null;
            }
        }
    }
}
