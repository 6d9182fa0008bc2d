/*
 * Declares the enumerations that classify problem templates: a construction group, a support kind,
 * and a numeric identifier for each template. There is no logic here, and the explicit numbers in
 * the two backed enums fix what each underlying value means.
 */
namespace TELVINO.ConTeSt.Problem {
    using TELVINO.ConTeSt.Serialization;
    
    
    /// <summary>
    /// Members take implicit values 0 through 4 in declaration order, so Walls is the default
    /// value, and inserting or reordering members renumbers every member after the change.
    /// </summary>
    public enum TemplateGroupEnum {
        
        Walls,
        
        Slabs,
        
        SlabsOnGround,
        
        Vaults,
        
        Other,
    }
    
    /// <summary>
    /// Numbering starts at 1, so the default value 0 of this ushort-backed enum matches no named
    /// member.
    /// </summary>
    public enum TemplateSupportEnum : ushort {
        
        Heat = 1,
        
        Moisture = 2,
        
        PLS = 3,
        
        LL = 4,
    }
    
    /// <summary>
    /// Each identifier has an explicit uint value, grouped in blocks: 0 to 45 for base templates,
    /// 1001 to 1009 for the f, fs and fs2 variants, 2001 to 2017 for the pls variants, and 3001 for
    /// ASSET.
    /// </summary>
    [CanonicalTargetAttribute("A5E7CC62-A59A-4A6E-851F-5B4E8C443DB6", Scope.Any)]
    public enum TemplateTypeEnum : uint {
        
        Slab01 = 0,
        
        Slab02 = 1,
        
        /// <summary>
        /// Value 2 is skipped, so the numbers are not contiguous: from this member on, a member's
        /// position in the list differs from its value (Slab03 is third but equals 3).
        /// </summary>
        Slab03 = 3,
        
        Slab04 = 4,
        
        Slab05 = 5,
        
        Slab06 = 6,
        
        Slab07 = 7,
        
        Slab08 = 8,
        
        Slab09 = 9,
        
        Slab10 = 10,
        
        Slab11a = 11,
        
        Slab11b = 12,
        
        Slab12a = 13,
        
        Slab12b = 14,
        
        Slab13a = 15,
        
        Slab13b = 16,
        
        Slab14 = 17,
        
        Slab15 = 18,
        
        Slab16 = 19,
        
        Slab17 = 20,
        
        Slab18 = 21,
        
        Slab19 = 22,
        
        Slab20 = 23,
        
        Slab21a = 24,
        
        Slab21b = 25,
        
        Slab22 = 26,
        
        Slab23a = 27,
        
        Slab23b = 28,
        
        Slab24a = 29,
        
        Slab24b = 30,
        
        Slab25a = 31,
        
        Slab25b = 32,
        
        Wall01 = 33,
        
        Wall02 = 34,
        
        Wall03 = 35,
        
        Wall04 = 36,
        
        Wall05a = 37,
        
        Wall05b = 38,
        
        Wall06a = 39,
        
        Wall06b = 40,
        
        Wall07a = 41,
        
        Wall07b = 42,
        
        Column01 = 43,
        
        Column02 = 44,
        
        Measurement = 45,
        
        /// <summary>
        /// This variant block restarts at 1001 rather than continuing after Measurement's 45, so
        /// the variants never collide with base template values.
        /// </summary>
        Slab01f = 1001,
        
        Slab01fs = 1002,
        
        Slab01fs2 = 1003,
        
        Slab21af = 1004,
        
        Slab21afs = 1005,
        
        Slab21afs2 = 1006,
        
        Slab21bf = 1007,
        
        Slab21bfs = 1008,
        
        Slab21bfs2 = 1009,
        
        Slab21apls = 2001,
        
        Slab21bpls = 2002,
        
        Slab25apls = 2003,
        
        Slab25bpls = 2004,
        
        Slab01pls = 2005,
        
        Wall01pls = 2006,
        
        Wall08pls = 2007,
        
        Wall06apls = 2008,
        
        Wall06bpls = 2009,
        
        WallSlab01apls = 2010,
        
        WallSlab01bpls = 2011,
        
        VaultWall01apls = 2012,
        
        VaultWall01bpls = 2013,
        
        Vault01apls = 2014,
        
        Vault01bpls = 2015,
        
        Wall09apls = 2016,
        
        Wall09bpls = 2017,
        
        /// <summary>
        /// A problem without a template: GetNewProblem builds no geometry for it.
        /// </summary>
        ASSET = 3001,
    }
}
