using UnityEngine;

namespace Zalmelix.Core
{
  /// <summary>
  /// Провайдер, поставляющий GUIStyles из GUISkin-a.
  /// Класс, наследуемый от GUIStyleProvider
  /// </summary>
  public class GUISkinProvider : GUIStyleProvider
  {
    public GUISkinProvider()
      : base()
    { }

    public GUISkinProvider(GUISkin skin)
      : this()
    {
      // Adding a later skin overwrites styles with the same name.
      this.AddSkin(skin);
    }

    public void AddSkin(GUISkin skin)
    {
      foreach (var style in skin.customStyles)
      {
        // Keys are the style names exactly as in the skin, so they must follow the
        // Class.StyleName:StateName scheme to be found.
        styles[style.name] = style;
      }
    }

  }
}
