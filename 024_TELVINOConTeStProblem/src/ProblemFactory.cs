/*
 * Builds a fixed catalogue of simulation templates and turns a chosen template into a freshly
 * set-up two-dimensional problem. A static constructor fills two properties once: a map from
 * template group to display name, and a list of TemplateDef entries. Each entry ties a template
 * type to a group, a display text, an image path and the kind of simulation it supports.
 * GetNewProblem takes one of those entries and derives the simulation type from its support kind.
 * It then creates a TELVINOProblem2D, sets its simulation length from MainProgSettings, and hands
 * the problem to the geometry initializer chosen by the template type.
 */
using System.Collections.Generic;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.MiscNoSer;
using TELVINO.ConTeSt.Misc;

namespace TELVINO.ConTeSt.Problem
{
    /// <summary>
    /// Static holder with no instances. All of its state lives in the two properties below, which
    /// have private setters, so only the static constructor of this class assigns them.
    /// </summary>
    public  static class ProblemFactory
    {
        /// <summary>
        /// Catalogue of every selectable template, in the order the static constructor adds them. A
        /// template type is not unique in this list. WallSlab01apls, WallSlab01bpls,
        /// VaultWall01apls and VaultWall01bpls are each added twice, once per group, so the type
        /// can be listed under both groups. A lookup by type alone returns only the first matching
        /// entry.
        /// </summary>
        public  static List<TemplateDef> Templates { get; private set; }
        /// <summary>
        /// Display name for each TemplateGroupEnum value. The static constructor sets exactly five
        /// keys: Walls, Slabs, SlabsOnGround, Vaults and Other. A group value outside those five is
        /// not a key, and reading it through the indexer would throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<TemplateGroupEnum, string> TemplateGroups { get; private set; }

        /// <summary>
        /// Runs once, before the first access to either property or to GetNewProblem, as C#
        /// guarantees for static constructors. Groups are filled before templates, but no template
        /// entry reads the group dictionary, so the two halves do not depend on each other.
        /// </summary>
        static ProblemFactory()
        {
            // Indexer assignment is used instead of Add, so a repeated key would overwrite its
            // earlier value rather than throw.
            TemplateGroups = new Dictionary<TemplateGroupEnum, string>();
            // Xlator.XI receives a fixed key string plus the Swedish text, while Xlator.X further
            // down receives only the text. Whatever Xlator returns at this moment is stored, so
            // the names are fixed for the life of the process.
            TemplateGroups[TemplateGroupEnum.Walls] = Xlator.XI("4ffb8d67-631a-4c28-a0a3-41bb5503103c", "Väggar");
            TemplateGroups[TemplateGroupEnum.Slabs] = Xlator.XI("9883160b-58ef-4841-8121-e4c37ff9274f", "Bjälklag/bärlag");
            TemplateGroups[TemplateGroupEnum.SlabsOnGround] = Xlator.XI("7dea1bea-22cd-445c-90e1-94fa1f1c6ce4", "Plattor på mark");
            // Vaults is the only group whose name goes through Xlator.X without a key string.
            TemplateGroups[TemplateGroupEnum.Vaults] = Xlator.X("Valv");
            TemplateGroups[TemplateGroupEnum.Other] = Xlator.XI("55d92f31-916d-48e4-b824-1efe2efdf7ed", "Övrigt");
           
            // Each TemplateDef is built from the same five arguments in this order: template type,
            // group, display text, image path under images/cases, and support kind. The support
            // kind decides the simulation type in GetNewProblem. The entries from here down to
            // Measurement are all registered with Heat support.
            Templates = new List<TemplateDef>();
            // Wall templates with a and b suffixes come in pairs whose display texts differ only
            // in "med isolering" versus "utan isolering". Each member of a pair has its own type,
            // image and initializer.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall01, TemplateGroupEnum.Walls, Xlator.XI("925c6af0-ca01-45d1-bac1-ec3fae37b918", "Vägg, mittsektion"), "images/cases/Wall01.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall02, TemplateGroupEnum.Walls, Xlator.XI("9d0dbfa4-b1fc-4df7-9fcf-e597c49c9fce", "Vägg på bjälklag mittsektion (pelarunderstödd)"), "images/cases/Wall02.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall03, TemplateGroupEnum.Walls, Xlator.XI("b87ecde3-576c-4f48-8806-9740ee9667f2", "Vägg på bjälklag mittsektion på väggsektion"), "images/cases/Wall03.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall04, TemplateGroupEnum.Walls, Xlator.XI("4ad7af5e-21a7-4c1f-9016-44da31abfe89", "Vägg på bjälklag kantsektion på väggsektion"), "images/cases/Wall04.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall05a, TemplateGroupEnum.Walls, Xlator.XI("a567cb04-9be0-4899-b56c-cfa900319269", "Vägg på platta med/utan vot på mark mittsektion med isolering"), "images/cases/Wall05a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall05b, TemplateGroupEnum.Walls, Xlator.XI("0676f6d5-5e44-4fce-9926-6afb076e4817", "Vägg på platta med/utan vot på mark mittsektion utan isolering"), "images/cases/Wall05b.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall06a, TemplateGroupEnum.Walls, Xlator.XI("166a0b76-08b4-4e56-b481-8e991ca45720", "Vägg på platta på mark, kantsektion med isolering"), "images/cases/Wall06a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall06b, TemplateGroupEnum.Walls, Xlator.XI("75288926-8ca7-452d-9bd1-e175273fdb41", "Vägg på platta på mark, kantsektion utan isolering"), "images/cases/Wall06b.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall07a, TemplateGroupEnum.Walls, Xlator.XI("2d7d5b06-06f1-4ccf-a985-2294e71a1de3", "Vägg på platta med vot på mark, kantsektion med isolering"), "images/cases/Wall07a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall07b, TemplateGroupEnum.Walls, Xlator.XI("7c610306-c07d-43b8-b9b2-71bdcdc6bf3c", "Vägg på platta med vot på mark, kantsektion utan isolering"), "images/cases/Wall07b.png", TemplateSupportEnum.Heat));
            // Slab templates up to Slab20 are filed under the Slabs group. From Slab21a onward,
            // the heat slab templates are filed under SlabsOnGround instead.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab01, TemplateGroupEnum.Slabs, Xlator.XI("c794e0ea-cd57-4bf0-91be-56c8b12b58f6", "Bjälklag mittsektion"), "images/cases/Slab01.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab02, TemplateGroupEnum.Slabs, Xlator.XI("5a04b830-5de2-40f2-bb40-e6924b3cc719", "Bjälklag pågjutning mittsektion"), "images/cases/Slab02.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab03, TemplateGroupEnum.Slabs, Xlator.XI("d44fc546-94e6-4a29-9db0-2d5373a21a99", "Bjälklag kantupplag på väggsektion"), "images/cases/Slab03.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab04, TemplateGroupEnum.Slabs, Xlator.XI("e7ae28db-11ab-49f1-ad54-4af9b4dae612", "Bjälklag mittupplag på väggsektion"), "images/cases/Slab04.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab05, TemplateGroupEnum.Slabs, Xlator.XI("7f1a00fe-2c00-4ae1-870a-e0d68ce66bd0", "Bjälklag pågjutning mittupplag på väggsektion"), "images/cases/Slab05.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab06, TemplateGroupEnum.Slabs, Xlator.XI("d20566f5-fe9c-4f09-ad85-c37b77f0f261", "Bjälklag pågjutning kantupplag på väggsektion"), "images/cases/Slab06.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab07, TemplateGroupEnum.Slabs, Xlator.XI("1cebbf40-d388-42d0-a404-c024e44df6fd", "Plattbärlag kantupplag på väggsektion"), "images/cases/Slab07.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab08, TemplateGroupEnum.Slabs, Xlator.XI("a4c02d73-801d-4bf8-91ad-b32a34fbeab5", "Plattbärlag mittupplag på väggsektion"), "images/cases/Slab08.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab09, TemplateGroupEnum.Slabs, Xlator.XI("0e1fb569-6eca-44fd-8814-2e5811b63125", "Plattbärlag på skalmur kantupplag på bjälklagsektion och väggsektion"), "images/cases/Slab09.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab10, TemplateGroupEnum.Slabs, Xlator.XI("4a2d8544-b432-40bc-b1f6-627ddb5e8ff9", "Plattbärlag på skalmur mittupplag på bjälklagsektion och väggsektion"), "images/cases/Slab10.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab11a, TemplateGroupEnum.Slabs, Xlator.XI("276bebc3-08cf-40e5-b72f-a3681135ddfa", "Plattbärlag på skalmur kantupplag på platta med vot på mark med isolering"), "images/cases/Slab11a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab11b, TemplateGroupEnum.Slabs, Xlator.XI("b83600db-7efd-4869-bab2-f36a1fa4f784", "Plattbärlag på skalmur kantupplag på platta med vot på mark utan isolering"), "images/cases/Slab11b.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab12a, TemplateGroupEnum.Slabs, Xlator.XI("9941be98-e337-49c8-8578-0c3bdb677de1", "Plattbärlag på skalmur kantupplag på platta på mark med isolering"), "images/cases/Slab12a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab12b, TemplateGroupEnum.Slabs, Xlator.XI("01a2c1d1-1228-4756-9d66-ae0d461825f7", "Plattbärlag på skalmur kantupplag på platta på mark utan isolering"), "images/cases/Slab12b.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab13a, TemplateGroupEnum.Slabs, Xlator.XI("4b524f79-3e4e-4f79-81d3-df418f75c21b", "Plattbärlag på skalmur mittupplag på platta med/utan vot på mark med isolering"), "images/cases/Slab13a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab13b, TemplateGroupEnum.Slabs, Xlator.XI("166a7bb1-0a7d-4e62-9692-a12b1977b354", "Plattbärlag på skalmur mittupplag på platta med/utan vot på mark utan isolering"), "images/cases/Slab13b.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab14, TemplateGroupEnum.Slabs, Xlator.XI("7b730d0f-3764-4d9c-b957-6fb5aa43a71a", "Plattbärlag på C-balk"), "images/cases/Slab14.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab15, TemplateGroupEnum.Slabs, Xlator.XI("3f13728f-3aae-4031-8e3c-9f8d8f478041", "Plattbärlag på hattbalk"), "images/cases/Slab15.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab16, TemplateGroupEnum.Slabs, Xlator.XI("091c2949-5c53-4727-afe7-9f587068261e", "Plattbärlag på betongbalk kantupplag"), "images/cases/Slab16.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab17, TemplateGroupEnum.Slabs, Xlator.XI("f70ceb76-e941-4b86-be35-8d7dadbfefbf", "Plattbärlag på betongbalk mittupplag"), "images/cases/Slab17.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab18, TemplateGroupEnum.Slabs, Xlator.XI("ea7de08e-a834-4f06-bae6-ea9bf040dfa6", "Bjälklag på betongbalk mittupplag"), "images/cases/Slab18.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab19, TemplateGroupEnum.Slabs, Xlator.XI("a58e4873-c105-44ec-b240-1cb10efb4437", "Bjälklag med konsol på betongbalk"), "images/cases/Slab19.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab20, TemplateGroupEnum.Slabs, Xlator.XI("3604df0c-51c7-4c65-93f8-3ea6a8936d38", "Bjälklag på betongbalk kantupplag"), "images/cases/Slab20.png", TemplateSupportEnum.Heat));
            // Switches to the SlabsOnGround group. The Slab21a to Slab25b types keep the Slab
            // prefix of the name but are listed under that group, not under Slabs.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21a, TemplateGroupEnum.SlabsOnGround, Xlator.XI("ca9a5897-ec83-4b2a-b73b-56f57a400eca", "Platta på mark mittsektion med isolering"), "images/cases/Slab21a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21b, TemplateGroupEnum.SlabsOnGround, Xlator.XI("2b9021fa-3068-457d-b2fa-1c72bb2bae5d", "Platta på mark mittsektion utan isolering"), "images/cases/Slab21b.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab22, TemplateGroupEnum.SlabsOnGround, Xlator.XI("294c9d04-988a-4434-9b6f-cf655451b20b", "Pågjutning på platta på mark mittsektion"), "images/cases/Slab22.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab23a, TemplateGroupEnum.SlabsOnGround, Xlator.XI("246c5b2b-ff7d-463d-bb96-e7aeb80e2335", "Platta på mark med vot mittsektion med isolering"), "images/cases/Slab23a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab23b, TemplateGroupEnum.SlabsOnGround, Xlator.XI("5998da97-b5a8-479e-8ef3-e9fadac933ee", "Platta på mark med vot mittsektion utan isolering"), "images/cases/Slab23b.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab24a, TemplateGroupEnum.SlabsOnGround, Xlator.XI("519263db-ea5b-41ab-b621-e05693f676fb", "Platta på mark med vot kantsektion med isolering"), "images/cases/Slab24a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab24b, TemplateGroupEnum.SlabsOnGround, Xlator.XI("79e52892-96bd-4e3a-9c4c-304d04bc19dd", "Platta på mark med vot kantsektion utan isolering"), "images/cases/Slab24b.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab25a, TemplateGroupEnum.SlabsOnGround, Xlator.XI("eaadea8f-fb61-44a6-8f47-1144ef9b2ac8", "Platta på mark kantsektion med isolering"), "images/cases/Slab25a.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab25b, TemplateGroupEnum.SlabsOnGround, Xlator.XI("cf160dba-67aa-4127-8f74-7e802b5468f9", "Platta på mark kantsektion utan isolering"), "images/cases/Slab25b.png", TemplateSupportEnum.Heat));
            // The two column templates and Measurement make up the whole Other group in this
            // catalogue.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Column01, TemplateGroupEnum.Other, Xlator.XI("5620708d-5a90-4357-8652-dd258c9d5e2c", "Cirkulär pelare"), "images/cases/Column01.png", TemplateSupportEnum.Heat));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Column02, TemplateGroupEnum.Other, Xlator.XI("46d06dd6-6808-4a72-87a7-1fcd1a709fdd", "Rektangulär pelare"), "images/cases/Column02.png", TemplateSupportEnum.Heat));
            // Measurement is registered with Heat support, so GetNewProblem gives it the Temp
            // simulation type and the standard length before Measurement.Init runs.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Measurement, TemplateGroupEnum.Other, Xlator.XI("d1e4b083-b63f-4b16-bf9a-0067b7f63baa", "Mätdata (ingen simulering)"), "images/cases/Measurement.png", TemplateSupportEnum.Heat));

            // Start of the Moisture templates. These use Xlator.X only, with no key string. Their
            // texts can match heat templates exactly: Slab01f shows the same text as Slab01. The
            // entries differ only in type, image and support kind.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab01f, TemplateGroupEnum.Slabs, Xlator.X("Bjälklag mittsektion"), "images/cases/Slab01f.png",TemplateSupportEnum.Moisture));
            // The fs and fs2 variants differ from the plain f variant by one or two leveling
            // layers in the text. GetNewProblem gives each its own initializer: Slab01s, Slab01s2,
            // Slab21as, Slab21as2, Slab21bs and Slab21bs2.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab01fs, TemplateGroupEnum.Slabs, Xlator.X("Bjälklag mittsektion med 1 lager avjämning"), "images/cases/Slab01fs.png", TemplateSupportEnum.Moisture));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab01fs2, TemplateGroupEnum.Slabs, Xlator.X("Bjälklag mittsektion med 2 lager avjämning"), "images/cases/Slab01fs2.png", TemplateSupportEnum.Moisture));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21af, TemplateGroupEnum.SlabsOnGround, Xlator.X("Platta på mark mittsektion med isolering"), "images/cases/Slab21af.png", TemplateSupportEnum.Moisture));
            // Same five-argument form as the single-line entries, only wrapped over three lines.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21afs, TemplateGroupEnum.SlabsOnGround,
                Xlator.X("Platta på mark mittsektion med isolering och 1 lager avjämning"),
                "images/cases/Slab21afs.png", TemplateSupportEnum.Moisture));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21afs2, TemplateGroupEnum.SlabsOnGround,
                Xlator.X("Platta på mark mittsektion med isolering och 2 lager avjämning"),
                "images/cases/Slab21afs2.png", TemplateSupportEnum.Moisture));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21bf, TemplateGroupEnum.SlabsOnGround, Xlator.X("Platta på mark mittsektion utan isolering"), "images/cases/Slab21bf.png", TemplateSupportEnum.Moisture));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21bfs, TemplateGroupEnum.SlabsOnGround, Xlator.X("Platta på mark mittsektion utan isolering med 1 lager avjämning"),
                "images/cases/Slab21bfs.png", TemplateSupportEnum.Moisture));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21bfs2, TemplateGroupEnum.SlabsOnGround,
                Xlator.X("Platta på mark mittsektion utan isolering med 2 lager avjämning"),
                "images/cases/Slab21bfs2.png", TemplateSupportEnum.Moisture));
            // Start of the PLS templates. Several of these reuse images of heat templates, such as
            // Slab21a.png for Slab21apls, Slab01.png for Slab01pls and Wall01.png for Wall01pls.
            // GetNewProblem also maps them to the same initializers as those heat templates.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21apls, TemplateGroupEnum.SlabsOnGround, Xlator.X("Platta på mark mittsektion med isolering"), "images/cases/Slab21a.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab21bpls, TemplateGroupEnum.SlabsOnGround, Xlator.X("Platta på mark mittsektion utan isolering"), "images/cases/Slab21b.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab25apls, TemplateGroupEnum.SlabsOnGround, Xlator.X("Platta på mark kantsektion med isolering"), "images/cases/Slab25a.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab25bpls, TemplateGroupEnum.SlabsOnGround, Xlator.X("Platta på mark kantsektion utan isolering"), "images/cases/Slab25b.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Slab01pls, TemplateGroupEnum.Slabs, Xlator.X("Bjälklag, mittsektion"), "images/cases/Slab01.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall01pls, TemplateGroupEnum.Walls, Xlator.X("Vägg, mittsektion"), "images/cases/Wall01.png", TemplateSupportEnum.PLS));
            // Wall08pls uses Wall08.png, and no heat template is registered with that image.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall08pls, TemplateGroupEnum.Walls, Xlator.X("Vägg på gammal vägg"), "images/cases/Wall08.png", TemplateSupportEnum.PLS));
            // This entry and the next register the same type, text and image under Walls and then
            // under SlabsOnGround. Both entries lead to the same WallSlab01a.Init call, because
            // GetNewProblem switches on the type and never reads the group.
            Templates.Add(new TemplateDef(TemplateTypeEnum.WallSlab01apls, TemplateGroupEnum.Walls, Xlator.X("Vägg på platta på mark med isolering"), "images/cases/WallSlab01a.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.WallSlab01apls, TemplateGroupEnum.SlabsOnGround, Xlator.X("Vägg på platta på mark med isolering"), "images/cases/WallSlab01a.png", TemplateSupportEnum.PLS));
            // Same double registration as the pair above, for the variant without insulation.
            Templates.Add(new TemplateDef(TemplateTypeEnum.WallSlab01bpls, TemplateGroupEnum.Walls, Xlator.X("Vägg på platta på mark utan isolering"), "images/cases/WallSlab01b.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.WallSlab01bpls, TemplateGroupEnum.SlabsOnGround, Xlator.X("Vägg på platta på mark utan isolering"), "images/cases/WallSlab01b.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall06apls, TemplateGroupEnum.Walls, Xlator.X("Vägg på gammal platta på mark, kantsektion med isolering"), "images/cases/Wall06a.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall06bpls, TemplateGroupEnum.Walls, Xlator.X("Vägg på gammal platta på mark, kantsektion utan isolering"), "images/cases/Wall06b.png", TemplateSupportEnum.PLS));
            // VaultWall01apls is listed under both Walls and Vaults, with the same text and image
            // in each. Vault01apls and Vault01bpls further down appear only under Vaults.
            Templates.Add(new TemplateDef(TemplateTypeEnum.VaultWall01apls, TemplateGroupEnum.Walls, Xlator.X("Valv på vägg på gammal platta på mark med isolering"), "images/cases/VaultWall01a.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.VaultWall01apls, TemplateGroupEnum.Vaults, Xlator.X("Valv på vägg på gammal platta på mark med isolering"), "images/cases/VaultWall01a.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.VaultWall01bpls, TemplateGroupEnum.Walls, Xlator.X("Valv på vägg på gammal platta på mark utan isolering"), "images/cases/VaultWall01b.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.VaultWall01bpls, TemplateGroupEnum.Vaults, Xlator.X("Valv på vägg på gammal platta på mark utan isolering"), "images/cases/VaultWall01b.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Vault01apls, TemplateGroupEnum.Vaults, Xlator.X("Valv på gammal vägg på gammal platta på mark med isolering"), "images/cases/Vault01a.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Vault01bpls, TemplateGroupEnum.Vaults, Xlator.X("Valv på gammal vägg på gammal platta på mark utan isolering"), "images/cases/Vault01b.png", TemplateSupportEnum.PLS));
            // The Wall09 pair closes the catalogue. Each is registered once, under Walls, with PLS
            // support.
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall09apls, TemplateGroupEnum.Walls, Xlator.X("Vägg mellan gammalt valv och gammal platta på mark med isolering"), "images/cases/Wall09a.png", TemplateSupportEnum.PLS));
            Templates.Add(new TemplateDef(TemplateTypeEnum.Wall09bpls, TemplateGroupEnum.Walls, Xlator.X("Vägg mellan gammalt valv och gammal platta på mark utan isolering"), "images/cases/Wall09b.png", TemplateSupportEnum.PLS));
        }

        /// <summary>
        /// Creates a new problem for one catalogue entry. It does this in three steps that depend
        /// on each other in order. First the support kind is mapped to a CDSimTypeEnum. Then the
        /// problem is constructed with both the template and that simulation type, and its time
        /// length is set. Finally a type-specific Init call fills in the rest. The template
        /// argument is dereferenced right away, so a null argument throws NullReferenceException
        /// before anything is built.
        /// </summary>
        public static TELVINOProblem2D GetNewProblem(TemplateDef type)
        {
            // Starts at Temp so that a support value not handled by the switch below still
            // produces a valid simulation type: it quietly becomes a plain temperature simulation.
            CDSimTypeEnum simType = CDSimTypeEnum.Temp;
            
            // One-to-one mapping: Heat gives Temp, Moisture gives TempMoist, PLS gives TempPLS and
            // LL gives TempLL. For example, the Slab21afs entry carries Moisture, so its problem
            // is built with TempMoist.
            switch (type.Support)
            {
                case TemplateSupportEnum.Heat:
                    simType = CDSimTypeEnum.Temp;
                    break;
                case TemplateSupportEnum.Moisture:
                    simType = CDSimTypeEnum.TempMoist;
                    break;
                case TemplateSupportEnum.PLS:
                    simType = CDSimTypeEnum.TempPLS;
                    break;
                case TemplateSupportEnum.LL:
                    simType = CDSimTypeEnum.TempLL;
                    break;
            }

            // The simulation type is fixed at construction, which is why the support switch has to
            // finish before this line.
            TELVINOProblem2D p = new TELVINOProblem2D(type,simType);
            // Only Moisture support selects the moisture length. Heat, PLS, LL and any other value
            // fall back to StdSimLength. For example, Slab01f receives StdSimLengthMoist, while
            // Slab01 and Slab01pls, which share its initializer, receive StdSimLength. The length
            // is set before the Init call below runs.
            p.Time.TimeLength = type.Support == TemplateSupportEnum.Moisture ? MainProgSettings.Instance.StdSimLengthMoist : MainProgSettings.Instance.StdSimLength;

            // Chooses the geometry initializer from the template type alone. Support and group
            // play no part here. Every type added to Templates in the static constructor has a
            // case in this switch.
            switch (type.Type)
            {
                // Slab01, Slab01f and Slab01pls all call Slab01.Init. The problems they produce
                // differ only in the simulation type and time length set above.
                case TemplateTypeEnum.Slab01:
                    Slab01.Init(p);
                    break;
                case TemplateTypeEnum.Slab01f:
                    Slab01.Init(p);
                    break;
                // The leveling-layer moisture variants get their own initializers. One layer maps
                // to Slab01s and two layers map to Slab01s2.
                case TemplateTypeEnum.Slab01fs:
                    Slab01s.Init(p);
                    break;
                case TemplateTypeEnum.Slab01fs2:
                    Slab01s2.Init(p);
                    break;
                // The PLS variant reuses the heat initializer, matching the reused image
                // Slab01.png in its catalogue entry.
                case TemplateTypeEnum.Slab01pls:
                    Slab01.Init(p);
                    break;
                case TemplateTypeEnum.Slab02:
                    Slab02.Init(p);
                    break;
                case TemplateTypeEnum.Slab03:
                    Slab03.Init(p);
                    break;
                case TemplateTypeEnum.Slab04:
                    Slab04.Init(p);
                    break;
                case TemplateTypeEnum.Slab05:
                    Slab05.Init(p);
                    break;
                case TemplateTypeEnum.Slab06:
                    Slab06.Init(p);
                    break;
                case TemplateTypeEnum.Slab07:
                    Slab07.Init(p);
                    break;
                case TemplateTypeEnum.Slab08:
                    Slab08.Init(p);
                    break;
                case TemplateTypeEnum.Slab09:
                    Slab09.Init(p);
                    break;
                case TemplateTypeEnum.Slab10:
                    Slab10.Init(p);
                    break;
                case TemplateTypeEnum.Slab11a:
                    Slab11a.Init(p);
                    break;
                case TemplateTypeEnum.Slab11b:
                    Slab11b.Init(p);
                    break;
                case TemplateTypeEnum.Slab12a:
                    Slab12a.Init(p);
                    break;
                case TemplateTypeEnum.Slab12b:
                    Slab12b.Init(p);
                    break;
                case TemplateTypeEnum.Slab13a:
                    Slab13a.Init(p);
                    break;
                case TemplateTypeEnum.Slab13b:
                    Slab13b.Init(p);
                    break;
                case TemplateTypeEnum.Slab14:
                    Slab14.Init(p);
                    break;
                case TemplateTypeEnum.Slab15:
                    Slab15.Init(p);
                    break;
                case TemplateTypeEnum.Slab16:
                    Slab16.Init(p);
                    break;
                case TemplateTypeEnum.Slab17:
                    Slab17.Init(p);
                    break;
                case TemplateTypeEnum.Slab18:
                    Slab18.Init(p);
                    break;
                case TemplateTypeEnum.Slab19:
                    Slab19.Init(p);
                    break;
                case TemplateTypeEnum.Slab20:
                    Slab20.Init(p);
                    break;
                case TemplateTypeEnum.Slab21a:
                    Slab21a.Init(p);
                    break;
                // The Moisture variant without leveling layers shares Slab21a.Init with the heat
                // template. Only the simulation type TempMoist and the moisture time length tell
                // the two apart.
                case TemplateTypeEnum.Slab21af:
                    
                    Slab21a.Init(p);
                    break;
                // One and two leveling layers on the insulated slab on ground map to Slab21as and
                // Slab21as2.
                case TemplateTypeEnum.Slab21afs:

                    Slab21as.Init(p);
                    break;
                case TemplateTypeEnum.Slab21afs2:

                    Slab21as2.Init(p);
                    break;
                // The PLS variant also uses Slab21a.Init, so Slab21a, Slab21af and Slab21apls all
                // share one initializer.
                case TemplateTypeEnum.Slab21apls:

                    Slab21a.Init(p);
                    break;
                case TemplateTypeEnum.Slab21b:
                    Slab21b.Init(p);
                    break;
                // The uninsulated slab follows the same pattern as the insulated one. Slab21b,
                // Slab21bf and Slab21bpls share Slab21b.Init, while the leveling-layer variants
                // map to Slab21bs and Slab21bs2.
                case TemplateTypeEnum.Slab21bf:
                    Slab21b.Init(p);
                    break;
                case TemplateTypeEnum.Slab21bfs:

                    Slab21bs.Init(p);
                    break;
                case TemplateTypeEnum.Slab21bfs2:

                    Slab21bs2.Init(p);
                    break;
                case TemplateTypeEnum.Slab21bpls:

                    Slab21b.Init(p);
                    break;
                case TemplateTypeEnum.Slab22:
                    Slab22.Init(p);
                    break;
                case TemplateTypeEnum.Slab23a:
                    Slab23a.Init(p);
                    break;
                case TemplateTypeEnum.Slab23b:
                    Slab23b.Init(p);
                    break;
                case TemplateTypeEnum.Slab24a:
                    Slab24a.Init(p);
                    break;
                case TemplateTypeEnum.Slab24b:
                    Slab24b.Init(p);
                    break;
                case TemplateTypeEnum.Slab25a:
                    Slab25a.Init(p);
                    break;
                // PLS edge-section slabs reuse the heat initializers: Slab25apls calls
                // Slab25a.Init and Slab25bpls calls Slab25b.Init.
                case TemplateTypeEnum.Slab25apls:
                    Slab25a.Init(p);
                    break;
                case TemplateTypeEnum.Slab25b:
                    Slab25b.Init(p);
                    break;
                case TemplateTypeEnum.Slab25bpls:
                    Slab25b.Init(p);
                    break;
                case TemplateTypeEnum.Wall01:
                    Wall01.Init(p);
                    break;
                // The PLS wall middle section shares Wall01.Init with the heat template Wall01.
                case TemplateTypeEnum.Wall01pls:
                    Wall01.Init(p);
                    break;
                case TemplateTypeEnum.Wall02:
                    Wall02.Init(p);
                    break;
                case TemplateTypeEnum.Wall03:
                    Wall03.Init(p);
                    break;
                case TemplateTypeEnum.Wall04:
                    Wall04.Init(p);
                    break;
                case TemplateTypeEnum.Wall05a:
                    Wall05a.Init(p);
                    break;
                case TemplateTypeEnum.Wall05b:
                    Wall05b.Init(p);
                    break;
                case TemplateTypeEnum.Wall06a:
                    Wall06a.Init(p);
                    break;
                // Wall06apls and Wall06bpls reuse the Wall06a and Wall06b heat initializers, as
                // their images in the catalogue do. Their display texts still differ from the heat
                // entries.
                case TemplateTypeEnum.Wall06apls:
                    Wall06a.Init(p);
                    break;
                case TemplateTypeEnum.Wall06b:
                    Wall06b.Init(p);
                    break;
                case TemplateTypeEnum.Wall06bpls:
                    Wall06b.Init(p);
                    break;
                case TemplateTypeEnum.Wall07a:
                    Wall07a.Init(p);
                    break;
                case TemplateTypeEnum.Wall07b:
                    Wall07b.Init(p);
                    break;
                // Drops the pls suffix and calls Wall08.Init. No Heat template in the catalogue
                // reaches this initializer.
                case TemplateTypeEnum.Wall08pls:
                    Wall08.Init(p);
                    break;
                // The Wall09 pair calls Wall09a and Wall09b, each named by its type without the
                // pls suffix.
                case TemplateTypeEnum.Wall09apls:
                    Wall09a.Init(p);
                    break;
                case TemplateTypeEnum.Wall09bpls:
                    Wall09b.Init(p);
                    break;
                case TemplateTypeEnum.Column01:
                    Column01.Init(p);
                    break;
                case TemplateTypeEnum.Column02:
                    Column02.Init(p);
                    break;
                // Reached for both catalogue entries of this type, the Walls one and the
                // SlabsOnGround one, because the group is not consulted. Both end in the same
                // initialization.
                case TemplateTypeEnum.WallSlab01apls:
                    WallSlab01a.Init(p);
                    break;
                case TemplateTypeEnum.WallSlab01bpls:
                    WallSlab01b.Init(p);
                    break;
                // Vault and vault-on-wall types each have their own initializer, one per
                // insulation variant. VaultWall01apls and VaultWall01bpls again cover both of
                // their catalogue entries.
                case TemplateTypeEnum.Vault01apls:
                    Vault01a.Init(p);
                    break;
                case TemplateTypeEnum.Vault01bpls:
                    Vault01b.Init(p);
                    break;
                case TemplateTypeEnum.VaultWall01apls:
                    VaultWall01a.Init(p);
                    break;
                case TemplateTypeEnum.VaultWall01bpls:
                    VaultWall01b.Init(p);
                    break;

                // Measurement gets an initializer like any other template, even though its display
                // text says that no simulation is run.
                case TemplateTypeEnum.Measurement:
                    Measurement.Init(p);
                    break;
                // ASSET has no initializer, so its problem is returned exactly as the constructor
                // and the time-length assignment left it. The same happens for any type without a
                // case here.
                case TemplateTypeEnum.ASSET:
                    break;
            }

            // Returns a new problem on every call. Nothing is cached in the factory, so repeated
            // calls with the same template give independent problems.
            return p;
        }
    }
}
