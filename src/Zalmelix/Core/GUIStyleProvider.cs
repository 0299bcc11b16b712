/*
 * Maps style keys to GUIStyle objects and resolves a lookup by trying keys from most to least
 * specific, returning GUIStyle.none when none match. The three-argument RequireStyle does the
 * work; the indexers and shorter overloads pass null for the missing parts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zalmelix.Core
{
  /// <summary>
  /// Класс, поставляющий GUIStyle-ы для контролов, используя систему Class.StyleName:StateName.
  /// Class - имя компонента, StyleName - имя стиля, StateName - состояние контрола.
  /// </summary>
  public class GUIStyleProvider
  {
    /// <summary>
    /// Shared provider that starts empty and can be reassigned.
    /// </summary>
    public static GUIStyleProvider Current = new GUIStyleProvider();

    /// <summary>
    /// Protected so subclasses can fill it; keys match case-sensitively under the default string
    /// comparer.
    /// </summary>
    protected Dictionary<string, GUIStyle> styles;

    public GUIStyleProvider()
    {
      this.styles = new Dictionary<string, GUIStyle>();
    }

#pragma warning disable 1591

    #region Indexer

    public GUIStyle this[string className]
    {
      get { return this.RequireStyle(className); }
    }

    public GUIStyle this[string className, string styleName]
    {
      get { return this.RequireStyle(className, styleName); }
    }

    public GUIStyle this[string className, string styleName, string state]
    {
      get { return this.RequireStyle(className, styleName, state); }
    }

    #endregion

    public GUIStyle RequireStyle(string className)
    {
      return this.RequireStyle(className, null);
    }

    public GUIStyle RequireStyle(string className, string styleName)
    {
      return this.RequireStyle(className, styleName, null);
    }



    public GUIStyle RequireStyle(string className, string styleName, string state)
    {
      GUIStyle result = null;
      List<string> keys = new List<string>();
      // Order for class Button, style Big, state Hover: Button.Big:Hover, Button.Big, .Big:Hover,
      // .Big, Button:Hover, Button. An empty style or state drops the keys that need it; the first
      // match wins.
      if (!string.IsNullOrEmpty(styleName))
      {
        if (!string.IsNullOrEmpty(state))
        {
          keys.Add(string.Format(@"{0}.{1}:{2}", className, styleName, state));
        }
        keys.Add(string.Format(@"{0}.{1}", className, styleName));
        
        if (!string.IsNullOrEmpty(state))
        {
          keys.Add(string.Format(@".{1}:{2}", className, styleName, state));
        }
        keys.Add(string.Format(@".{1}", className, styleName));
      }
      
      if (!string.IsNullOrEmpty(state))
      {
        keys.Add(string.Format(@"{0}:{1}", className, state));
      }
      keys.Add(string.Format(@"{0}", className));

      foreach (var key in keys)
      {
        if (this.styles.TryGetValue(key, out result))
          return result;
      }

      return GUIStyle.none;
    }
#pragma warning restore 1591
  }
}
