/*
 * Reads one RTF font table entry into a FontInfo struct and reports it as an id plus a
 * RichTextFont. Tags set the id, character set, code page, family kind, pitch and theme type. Text
 * inside the "f" group is appended to the name, and text inside a "falt" group to the alternate
 * name. When the "f" group is done, OnFontLoaded strips a character-set suffix from the name.
 * LoadFont runs the whole sequence on a thread-static instance: Initialize, visit, callback, an
 * optional default-font cache on the owner's root node, then Cleanup in every case.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
  internal class FontInterpreter : InterpreterBase<FontInterpreter>
  {
    [ThreadStatic]
    private static FontInterpreter _instance;

    private static readonly Dictionary<string, Action<FontInterpreter, Itenso.Rtf.IRtfGroup>>
      _groupActionMap = CreateGroupActionMap();

    private static readonly Dictionary<string, Action<FontInterpreter, Itenso.Rtf.IRtfTag>>
      _tagActionMap = CreateTagActionMap();

    /// <summary>
    /// A struct, so Initialize replaces it wholesale with zeroed fields, and the name helper takes
    /// it by ref so its writes land in this field and not in a copy.
    /// </summary>
    private FontInterpreter.FontInfo _fontInfo;

    public FontInterpreter()
    {
    }

    protected override Dictionary<string, Action<FontInterpreter, Itenso.Rtf.IRtfGroup>> GroupActionMap
    {
      get { return _groupActionMap; }
    }

    protected override void Initialize(RichTextDocumentInterpreter owner)
    {
      _fontInfo = new FontInterpreter.FontInfo();
      base.Initialize(owner);
    }

    public override void OnUnsupportedContentDetected()
    {
      _owner.OnUnsupportedContentDetected();
    }

    protected override Dictionary<string, Action<FontInterpreter, Itenso.Rtf.IRtfTag>> TagActionMap
    {
      get { return _tagActionMap; }
    }

    internal override Action<string> DefaultFontNameHandler
    {
      // These default handlers overwrite the name instead of appending to it, and they go through
      // SetFontNameHelper for trimming and theme reset.
      get { return value => SetFontNameHelper(ref _fontInfo, value, false); }
    }

    internal override Action<string> DefaultAlternateFontNameHandler
    {
      get { return value => SetFontNameHelper(ref _fontInfo, value, true); }
    }

    /// <summary>
    /// Example: "Arial;" becomes "Arial". A value of ";" becomes empty and returns, which leaves
    /// the name and theme untouched. Any non-empty name sets ThemeType back to None, so
    /// ToRichTextFont returns this name instead of a theme font.
    /// </summary>
    private static void SetFontNameHelper(ref FontInterpreter.FontInfo fontInfo, string value, bool isAlternateName)
    {
      // Trim off trailing semi-colon
      if (!string.IsNullOrEmpty(value) && value.EndsWith(";"))
        value = value.Substring(0, value.Length - 1);
      if (string.IsNullOrEmpty(value))
        return;
      if (isAlternateName)
        fontInfo.AlternateFontName = value;
      else
        fontInfo.Name = value;
      fontInfo.ThemeType = RtfThemeFontType.None;
    }

    private static Dictionary<string, Action<FontInterpreter, Itenso.Rtf.IRtfGroup>> CreateGroupActionMap()
    {
      return new Dictionary<string, Action<FontInterpreter, Itenso.Rtf.IRtfGroup>>()
             {
               {
                 "falt",
                 (i, g) => i.VisitChildrenOfGroup(g, (Action) null, (Action) null,
                                                  t => i._fontInfo.AlternateFontName = i._fontInfo.AlternateFontName + t, false)
               },
               {
                 "f",
                 (i, g) => i.VisitChildrenOfGroup(g, (Action) null, new Action(i.OnFontLoaded),
                                                  t => i._fontInfo.Name = i._fontInfo.Name + t, true)
               }
             };
    }

    private static Dictionary<string, Action<FontInterpreter, Itenso.Rtf.IRtfTag>> CreateTagActionMap()
    {
      return new Dictionary<string, Action<FontInterpreter, Itenso.Rtf.IRtfTag>>()
             {
               {
                 "cpg",
                 (i, t) => i._fontInfo.CodePage = t.ValueAsNumber
               },
               {
                 "f",
                 (i, t) => i._fontInfo.Id = t.ValueAsNumber
               },
               {
                 "fcharset",
                 (i, t) => i._fontInfo.CharSet = t.ValueAsNumber
               },
               {
                 "fbidi",
                 (i, t) => i._fontInfo.Kind = RtfFontKind.Bidi
               },
               {
                 "fdecor",
                 (i, t) => i._fontInfo.Kind = RtfFontKind.Decor
               },
               {
                 "fmodern",
                 (i, t) => i._fontInfo.Kind = RtfFontKind.Modern
               },
               {
                 "fnil",
                 (i, t) => i._fontInfo.Kind = RtfFontKind.Nil
               },
               {
                 "froman",
                 (i, t) => i._fontInfo.Kind = RtfFontKind.Roman
               },
               {
                 "fscript",
                 (i, t) => i._fontInfo.Kind = RtfFontKind.Script
               },
               {
                 "fswiss",
                 (i, t) => i._fontInfo.Kind = RtfFontKind.Swiss
               },
               {
                 "ftech",
                 (i, t) => i._fontInfo.Kind = RtfFontKind.Tech
               },
               {
                 "fprq",
                 (i, t) => i.SetFontPitch(t.ValueAsNumber)
               },
               {
                 "fbimajor",
                 (i, t) => i._fontInfo.ThemeType = RtfThemeFontType.MajorComplexScript
               },
               {
                 "fdbmajor",
                 (i, t) => i._fontInfo.ThemeType = RtfThemeFontType.MajorDoubleByte
               },
               {
                 "fhimajor",
                 (i, t) => i._fontInfo.ThemeType = RtfThemeFontType.MajorHighAnsi
               },
               {
                 "flomajor",
                 (i, t) => i._fontInfo.ThemeType = RtfThemeFontType.MajorLowAnsi
               },
               {
                 "fbiminor",
                 (i, t) => i._fontInfo.ThemeType = RtfThemeFontType.MinorComplexScript
               },
               {
                 "fdbminor",
                 (i, t) => i._fontInfo.ThemeType = RtfThemeFontType.MinorDoubleByte
               },
               {
                 "fhiminor",
                 (i, t) => i._fontInfo.ThemeType = RtfThemeFontType.MinorHighAnsi
               },
               {
                 "flominor",
                 (i, t) => i._fontInfo.ThemeType = RtfThemeFontType.MinorLowAnsi
               }
             };
    }

    public static void LoadFont(RichTextDocumentInterpreter owner, Itenso.Rtf.IRtfGroup group,
                                Action<int, RichTextFont> completedCallback)
    {
      var instance = GetInstance(ref _instance);
      try
      {
        // Resets _fontInfo before the visit, so fields not mentioned in this entry stay at their
        // defaults.
        instance.Initialize(owner);
        instance.VisitGroup(group);
        // The callback receives the font even when no name or theme was found, and in that case
        // the font is default(RichTextFont).
        completedCallback(instance._fontInfo.Id, instance._fontInfo.ToRichTextFont());

        // The default font is cached only when the owner and its root node exist and this entry's
        // id equals _defaultFontId. The cached name is the one already stripped by OnFontLoaded,
        // paired with the character set.
        if (owner != null && owner.RootNode != null &&
            owner._defaultFontId == instance._fontInfo.Id)
        {
          var cachedFont = new Tuple<string, int>(instance._fontInfo.Name, instance._fontInfo.CharSet);
          owner.RootNode.CacheDefaultFont(cachedFont);
        }
      }
      finally
      {
        // In the finally block so that Cleanup runs even if the visit or the callback throws.
        instance.Cleanup();
      }
    }

    private void OnFontLoaded()
    {
      // When a suffix S exists for the character set and the name ends with S, S is removed, so
      // "FooS" becomes "Foo". A null suffix or a null name leaves the name unchanged.
      string characterSetName = RtfUtilities.GetCharSetFontNameSuffixes(_fontInfo.CharSet);

      if (characterSetName != null &&
          _fontInfo.Name != null &&
          _fontInfo.Name.EndsWith(characterSetName))
        _fontInfo.Name = _fontInfo.Name.Substring(0, _fontInfo.Name.Length - characterSetName.Length);
    }

    private void SetFontPitch(int pitchType)
    {
      // Values other than 0, 1 and 2 leave Pitch as it was.
      switch (pitchType)
      {
        case 0:
          _fontInfo.Pitch = RtfFontPitch.Default;
          break;
        case 1:
          _fontInfo.Pitch = RtfFontPitch.Fixed;
          break;
        case 2:
          _fontInfo.Pitch = RtfFontPitch.Variable;
          break;
      }
    }

    private struct FontInfo
    {
      public string AlternateFontName;

      public int Id;

      public RtfFontKind Kind;

      public RtfFontPitch Pitch;

      public int CharSet;

      public int CodePage;

      public string Name;

      public RtfThemeFontType ThemeType;

      /// <summary>
      /// All four major theme types map to the major theme font and all four minor ones to the
      /// minor theme font, without regard to Name. Otherwise the name is converted, and a null name
      /// gives default(RichTextFont).
      /// </summary>
      public RichTextFont ToRichTextFont()
      {
        switch (ThemeType)
        {
          case RtfThemeFontType.MajorLowAnsi:
          case RtfThemeFontType.MajorHighAnsi:
          case RtfThemeFontType.MajorDoubleByte:
          case RtfThemeFontType.MajorComplexScript:
            return ThemeFontType.MajorFont;
          case RtfThemeFontType.MinorLowAnsi:
          case RtfThemeFontType.MinorHighAnsi:
          case RtfThemeFontType.MinorDoubleByte:
          case RtfThemeFontType.MinorComplexScript:
            return ThemeFontType.MinorFont;
          default:
            if (Name != null)
              return Name;
            return default(RichTextFont);
        }
      }
    }
  }
}
