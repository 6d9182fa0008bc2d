using System;
using System.Windows.Media.Imaging;
using TELVINO.ConTeSt.Serialization;
using TELVINO.ConTeSt.StructureGeometry;
using TELVINO.ConTeSt.CastingDescription;
using TELVINO.ConTeSt.Misc;
using System.Windows;
using TELVINO.ConTeSt.Materials;
using TELVINO.ConTeSt.FloatGeometry2D;

namespace TELVINO.ConTeSt.Problem
{
  /// <summary>
  /// Defines a Template, which can be displayed in the LeftPane, is assigned to a template library
  /// with different properties. The TemplateDef is used to create instances of the Template SGM.
  /// </summary>
  public class TemplateDef
  {
    string PictureName;

    public TemplateTypeEnum Type { get; private set; }
    public TemplateGroupEnum Group { get; private set; }
    public string Name { get; private set; }
    public TemplateSupportEnum Support { get; private set; }

    /// <summary>
    /// Support holds a single value, so exactly one of these four flags is true for any template.
    /// </summary>
    public bool SupportHeat { get { return Support == TemplateSupportEnum.Heat; } }
    public bool SupportMoisture { get { return Support == TemplateSupportEnum.Moisture; } }
    public bool SupportStressPLS { get { return Support == TemplateSupportEnum.PLS; } }
    public bool SupportStressLL { get { return Support == TemplateSupportEnum.LL; } }

    /// <summary>
    /// Each read builds a new BitmapImage from the relative picture path; the path is resolved only
    /// when the image loads, not when the template is built.
    /// </summary>
    public BitmapImage GetImage
    {
      get
      {
        BitmapImage bitmap = new BitmapImage();
        bitmap.BeginInit();
        bitmap.UriSource = new System.Uri(PictureName, UriKind.Relative);
        bitmap.EndInit();
        return bitmap;
      }
    }

    /// <summary>
    /// Support defaults to Heat when not given.
    /// </summary>
    public TemplateDef(TemplateTypeEnum type, TemplateGroupEnum group,
                       string name, string pic, TemplateSupportEnum support = TemplateSupportEnum.Heat)
    {
      Type = type;
      Group = group;
      Name = name;
      this.PictureName = pic;
      Support = support;
    }
  }
}
