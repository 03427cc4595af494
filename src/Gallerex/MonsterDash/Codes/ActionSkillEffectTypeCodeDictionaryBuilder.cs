/*
 * Maps each ActionSkillEffectTypeCode value listed here to a DocCode that holds its display label,
 * in one of three languages. Build is the only public method: it tests the requested LanguageCode
 * against JA, EN and KO and hands off to the matching private builder. That builder allocates a
 * fresh Dictionary, adds 43 code-to-DocCode entries and returns it. No state is kept between
 * calls, so every call yields a separate dictionary that the caller owns. All three builders add
 * the same keys in the same order and differ only in label text; the KO labels are the same
 * English strings as EN.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
  /// <summary>
  /// Derives from CodeDictionaryBuilder&lt;ActionSkillEffectTypeCode&gt;, whose shown body declares
  /// no members, so Build here is an ordinary method rather than an override and is reached through
  /// this concrete type. With no access modifier the class is internal to its assembly.
  /// </summary>
  class ActionSkillEffectTypeCodeDictionaryBuilder : CodeDictionaryBuilder<ActionSkillEffectTypeCode>
  {
    /// <summary>
    /// Returns a new dictionary keyed by effect code for the requested language, or null when the
    /// language is not JA, EN or KO. Example:
    /// Build(LanguageCode.EN)[ActionSkillEffectTypeCode.SHIELD] yields the DocCode built with
    /// "shield", and the same key on Build(LanguageCode.JA) yields the Japanese label instead. Each
    /// call allocates the dictionary and all 43 DocCode objects again, so repeated lookups cost a
    /// full rebuild unless the caller keeps the result.
    /// </summary>
    public Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>> Build(
      LanguageCode languageCode)
    {
      // The tests compare with == and return at once, so at most one builder runs per call and the
      // order of the three checks does not change the result for any value.
      if (languageCode == LanguageCode.JA) return BuildJA();
      // EN and KO reach different private methods even though their label strings match, so either
      // table can be edited without affecting the other.
      if (languageCode == LanguageCode.EN) return BuildEN();
      // BuildKO is a separate method from BuildEN, so changing a Korean label never alters the
      // English one.
      if (languageCode == LanguageCode.KO) return BuildKO();
      // Any other LanguageCode falls through to null, not to an empty dictionary or to a default
      // language, so a caller that indexes or enumerates the result without a null check gets a
      // NullReferenceException.
      return null;
    }

    /// <summary>
    /// Builds the English table. Entries go in through Dictionary.Add, which throws
    /// ArgumentException when a key is added twice, so a repeated code in this list fails on the
    /// first call instead of quietly replacing an earlier label.
    /// </summary>
    private Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>> BuildEN()
    {
      // The dictionary is created locally on every call and not stored in a field, so the returned
      // instance is never shared between callers.
      Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>>
        codeDictionary = new Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>>();
      // INVALID is given an entry like any other effect, with a dash placeholder as its text, so
      // looking up INVALID returns a label rather than throwing KeyNotFoundException.
      codeDictionary.Add(ActionSkillEffectTypeCode.INVALID, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.INVALID, "----"));
      // Each entry passes the same code twice, as the dictionary key and as the first DocCode
      // argument; the dictionary does not check that these match, so any new entry has to keep
      // them identical by hand.
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP, "speed up"));
      // Labels are plain literals written per entry, not derived from the enum identifier, so
      // renaming an enum value leaves its label text unchanged.
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_DOWN, "speed down"));
      codeDictionary.Add(ActionSkillEffectTypeCode.MEMBER_STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.MEMBER_STAMINA_RECOVERY, "member stamina recovery"));
      // The label here reads "member skill recovery" while the key is MEMBER_SKILL_GAUGE_RECOVERY;
      // only the key takes part in lookup, and the text is what is shown.
      codeDictionary.Add(ActionSkillEffectTypeCode.MEMBER_SKILL_GAUGE_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.MEMBER_SKILL_GAUGE_RECOVERY, "member skill recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, "attribute match up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_DOWN, "attribute match down"));
      // ATTRIBUTE_MATCH_UP, ATTRIBUTE_MATCH_DOWN and ATTRIBUTE_MATCH_REVERSE are three separate
      // keys, and ATTRIBUTE_MATCH_EQUALITY and ATTRIBUTE_MATCH_FIX are added further down as two
      // more, so each variant gets its own label rather than sharing one.
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_REVERSE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_REVERSE, "attribute match reverse"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_DRAIN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_DRAIN, "stamina drain"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SHIELD, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SHIELD, "shield"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SWITCH_BLOCK, "switch block"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_BLOCK, "skill block"));
      // Combined effects such as FREEZE_AND_SWITCH_BLOCK are distinct enum values with one label
      // of their own, not a pairing of the SWITCH_BLOCK entry with another, so a lookup returns a
      // single DocCode per code.
      codeDictionary.Add(ActionSkillEffectTypeCode.FREEZE_AND_SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.FREEZE_AND_SWITCH_BLOCK, "freeze and switch block"));
      codeDictionary.Add(ActionSkillEffectTypeCode.BURST, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.BURST, "burst"));
      codeDictionary.Add(ActionSkillEffectTypeCode.DISPEL, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.DISPEL, "dispel"));
      // Like every entry in this method, ALL_FREE maps to exactly one DocCode; the label string is
      // the only part that varies between languages.
      codeDictionary.Add(ActionSkillEffectTypeCode.ALL_FREE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ALL_FREE, "all free"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ROCKET, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ROCKET, "rocket"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_DECREASE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_DECREASE, "stamina decrease"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_RECOVERY, "stamina recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, "skill gauge recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_GAUGE_DECREASE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_GAUGE_DECREASE, "skill gauge decrease"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_COUSUME_INCREASE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_COUSUME_INCREASE, "stamina consume increase"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_COUSUME_ZERO, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_COUSUME_ZERO, "stamina consume zero"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_AND_SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_AND_SWITCH_BLOCK, "skill and switch block"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_EQUALITY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_EQUALITY, "attribute match equality"));
      // RANK_SPEED_UP, RANK_SPEED_DOWN and RANK_STAMINA_DOWN put the rank marker in a trailing
      // parenthesis, while RANK_UP_SPEED_UP further down is a different code with its own wording,
      // so labels for the two must be kept apart when editing.
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_SPEED_UP, "speed up (rank)"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_SPEED_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_SPEED_DOWN, "speed down (rank)"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_STAMINA_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_STAMINA_DOWN, "stamina down (rank)"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_SHIELD, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_SHIELD, "speed up and shield"));
      // The slash in "skill/switch" is just part of the display text; the dictionary treats every
      // label as an opaque string.
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_DOWN_AND_SKILL_SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_DOWN_AND_SKILL_SWITCH_BLOCK, "speed down and skill/switch block"));
      codeDictionary.Add(ActionSkillEffectTypeCode.HIDDEN_COURSE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.HIDDEN_COURSE, "hidden course"));
      codeDictionary.Add(ActionSkillEffectTypeCode.HIDDEN_GUIDANCE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.HIDDEN_GUIDANCE, "hidden guidance"));
      // RANDOM_SPEED_UP, RANK_UP_SPEED_UP and KEEP_SPEED_UP are further speed variants with their
      // own keys, so the SPEED_UP entry above covers only that one code.
      codeDictionary.Add(ActionSkillEffectTypeCode.RANDOM_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANDOM_SPEED_UP, "random speed up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_UP_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_UP_SPEED_UP, "rank up speed up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ALL_STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ALL_STAMINA_RECOVERY, "all stamina recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.MEMBER_SKILL_AND_STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.MEMBER_SKILL_AND_STAMINA_RECOVERY, "member skill and stamina recovery"));
      // Codes from here to the end of the method are added after the RANK and HIDDEN groups; the
      // position in this list has no effect on lookup.
      codeDictionary.Add(ActionSkillEffectTypeCode.KEEP_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.KEEP_SPEED_UP, "keep speed up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_POWER_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_POWER_UP, "speed up and power up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_ANTI_STAMINA_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_ANTI_STAMINA_DOWN, "speed up and anti stamina down"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_STAMINA_COUSUME_ZERO, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_STAMINA_COUSUME_ZERO, "speed up and stamina consume zero"));
      codeDictionary.Add(ActionSkillEffectTypeCode.DISABLE_PASSIVE_SKILL, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.DISABLE_PASSIVE_SKILL, "disable passive skill"));
      // The last two entries in each builder are ATTRIBUTE_MATCH_FIX and
      // HIDDEN_COURSE_AND_GUIDANCE. Any enum value not added in a builder has no entry, so
      // indexing the returned dictionary with it throws KeyNotFoundException, while TryGetValue
      // returns false.
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_FIX, new DocCode<ActionSkillEffectTypeCode>
          (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_FIX, "attribute match fix"));
      codeDictionary.Add(ActionSkillEffectTypeCode.HIDDEN_COURSE_AND_GUIDANCE, new DocCode<ActionSkillEffectTypeCode>
          (ActionSkillEffectTypeCode.HIDDEN_COURSE_AND_GUIDANCE, "hidden course and guidance"));
      // At this point the dictionary holds 43 entries; BuildJA and BuildKO add the same 43 keys,
      // so a code present for one language is present for all three.
      return codeDictionary;
    }

    /// <summary>
    /// Builds the Japanese table with the same keys in the same order as BuildEN; only the second
    /// DocCode argument differs. Several labels contain full-width characters such as slashes,
    /// parentheses, plus signs and corner brackets, which are stored exactly as written.
    /// </summary>
    private Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>> BuildJA()
    {
      Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>>
        codeDictionary = new Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>>();
      // INVALID uses the same dash placeholder as the English and Korean tables, so it reads
      // identically in every language.
      codeDictionary.Add(ActionSkillEffectTypeCode.INVALID, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.INVALID, "----"));
      // Each Japanese label is a literal in this method alone, so a change here affects only
      // Build(LanguageCode.JA).
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP, "移動速度上昇"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_DOWN, "移動速度減少"));
      codeDictionary.Add(ActionSkillEffectTypeCode.MEMBER_STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.MEMBER_STAMINA_RECOVERY, "仲間スタミナ回復"));
      codeDictionary.Add(ActionSkillEffectTypeCode.MEMBER_SKILL_GAUGE_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.MEMBER_SKILL_GAUGE_RECOVERY, "仲間スキル回復"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, "地形適性上昇"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_DOWN, "地形適性減少"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_REVERSE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_REVERSE, "地形適性反転"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_DRAIN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_DRAIN, "スタミナ吸収"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SHIELD, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SHIELD, "シールド"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SWITCH_BLOCK, "交代制限"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_BLOCK, "スキル制限"));
      // Some combined effects here join their two parts with a full-width slash, and later ones
      // use a full-width plus sign or a middle dot; the separator is only part of the stored text.
      codeDictionary.Add(ActionSkillEffectTypeCode.FREEZE_AND_SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.FREEZE_AND_SWITCH_BLOCK, "足止め／交代制限"));
      codeDictionary.Add(ActionSkillEffectTypeCode.BURST, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.BURST, "爆発"));
      codeDictionary.Add(ActionSkillEffectTypeCode.DISPEL, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.DISPEL, "特殊状態無効"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ALL_FREE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ALL_FREE, "オールフリー"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ROCKET, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ROCKET, "多段ロケット"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_DECREASE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_DECREASE, "スタミナ減少"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_RECOVERY, "スタミナ回復"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, "スキルゲージ回復"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_GAUGE_DECREASE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_GAUGE_DECREASE, "スキルゲージ減少"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_COUSUME_INCREASE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_COUSUME_INCREASE, "スタミナ消費増加"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_COUSUME_ZERO, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_COUSUME_ZERO, "スタミナ消費なし"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_AND_SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_AND_SWITCH_BLOCK, "スキル・交代不可"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_EQUALITY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_EQUALITY, "地形適性均等"));
      // The three RANK entries share a common leading phrase in their Japanese labels, unlike the
      // English ones, which put the rank marker at the end in parentheses.
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_SPEED_UP, "順位別スピードアップ"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_SPEED_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_SPEED_DOWN, "順位別スピードダウン"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_STAMINA_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_STAMINA_DOWN, "順位別スタミナダウン"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_SHIELD, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_SHIELD, "スピードアップ／シールド"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_DOWN_AND_SKILL_SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_DOWN_AND_SKILL_SWITCH_BLOCK, "スピードダウン／交代スキル制限"));
      codeDictionary.Add(ActionSkillEffectTypeCode.HIDDEN_COURSE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.HIDDEN_COURSE, "コース概要非表示"));
      codeDictionary.Add(ActionSkillEffectTypeCode.HIDDEN_GUIDANCE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.HIDDEN_GUIDANCE, "地形案内非表示"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANDOM_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANDOM_SPEED_UP, "ランダムスピードアップ"));
      // The label for RANK_UP_SPEED_UP is noticeably longer than the others; any UI that shows
      // these labels must allow for that length.
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_UP_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_UP_SPEED_UP, "順位が一つ上がるまでスピードアップ"));
      // These two labels carry a qualifier in full-width parentheses inside the string itself; it
      // is stored and returned as part of the text.
      codeDictionary.Add(ActionSkillEffectTypeCode.ALL_STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ALL_STAMINA_RECOVERY, "スタミナ回復（自分＋仲間）"));
      codeDictionary.Add(ActionSkillEffectTypeCode.MEMBER_SKILL_AND_STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.MEMBER_SKILL_AND_STAMINA_RECOVERY, "スキル＋スタミナ回復（仲間）"));
      codeDictionary.Add(ActionSkillEffectTypeCode.KEEP_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.KEEP_SPEED_UP, "スピードアップし続ける"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_POWER_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_POWER_UP, "スピードアップ＋「パワー」"));
      // Corner brackets inside this label are stored literally, like the other full-width
      // punctuation in this table.
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_ANTI_STAMINA_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_ANTI_STAMINA_DOWN, "スピードアップ＋特性「アンチスタミナ減少」"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_STAMINA_COUSUME_ZERO, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_STAMINA_COUSUME_ZERO, "スピードアップ＋スタミナ消費無し"));
      // DISABLE_PASSIVE_SKILL keeps its own Japanese wording, written independently of the English
      // "disable passive skill".
      codeDictionary.Add(ActionSkillEffectTypeCode.DISABLE_PASSIVE_SKILL, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.DISABLE_PASSIVE_SKILL, "ライバル特性無効化"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_FIX, new DocCode<ActionSkillEffectTypeCode>
          (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_FIX, "地形特性固定"));
      codeDictionary.Add(ActionSkillEffectTypeCode.HIDDEN_COURSE_AND_GUIDANCE, new DocCode<ActionSkillEffectTypeCode>
          (ActionSkillEffectTypeCode.HIDDEN_COURSE_AND_GUIDANCE, "コース概要・地形案内非表示"));

      // A repeated key among the Add calls above would have thrown before this return, so a
      // returned dictionary always has exactly one entry per listed code.
      return codeDictionary;
    }

    /// <summary>
    /// Builds the Korean table. Its keys and label strings match BuildEN entry for entry, so
    /// Build(LanguageCode.KO) and Build(LanguageCode.EN) give dictionaries with equal contents but
    /// separate instances and separate DocCode objects.
    /// </summary>
    private Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>> BuildKO()
    {
      Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>>
        codeDictionary = new Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>>();
      // The Add order mirrors the other two builders. Dictionary lookups do not depend on it, and
      // Dictionary does not guarantee enumeration order, so a caller that needs a fixed display
      // order has to sort the keys itself.
      codeDictionary.Add(ActionSkillEffectTypeCode.INVALID, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.INVALID, "----"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP, "speed up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_DOWN, "speed down"));
      codeDictionary.Add(ActionSkillEffectTypeCode.MEMBER_STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.MEMBER_STAMINA_RECOVERY, "member stamina recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.MEMBER_SKILL_GAUGE_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.MEMBER_SKILL_GAUGE_RECOVERY, "member skill recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, "attribute match up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_DOWN, "attribute match down"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_REVERSE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_REVERSE, "attribute match reverse"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_DRAIN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_DRAIN, "stamina drain"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SHIELD, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SHIELD, "shield"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SWITCH_BLOCK, "switch block"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_BLOCK, "skill block"));
      // As in the other tables, a combined effect has one key and one label here, not two entries.
      codeDictionary.Add(ActionSkillEffectTypeCode.FREEZE_AND_SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.FREEZE_AND_SWITCH_BLOCK, "freeze and switch block"));
      codeDictionary.Add(ActionSkillEffectTypeCode.BURST, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.BURST, "burst"));
      codeDictionary.Add(ActionSkillEffectTypeCode.DISPEL, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.DISPEL, "dispel"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ALL_FREE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ALL_FREE, "all free"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ROCKET, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ROCKET, "rocket"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_DECREASE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_DECREASE, "stamina decrease"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_RECOVERY, "stamina recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, "skill gauge recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_GAUGE_DECREASE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_GAUGE_DECREASE, "skill gauge decrease"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_COUSUME_INCREASE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_COUSUME_INCREASE, "stamina consume increase"));
      codeDictionary.Add(ActionSkillEffectTypeCode.STAMINA_COUSUME_ZERO, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.STAMINA_COUSUME_ZERO, "stamina consume zero"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SKILL_AND_SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SKILL_AND_SWITCH_BLOCK, "skill and switch block"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_EQUALITY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_EQUALITY, "attribute match equality"));
      // The rank labels repeat the English "(rank)" suffix form, matching BuildEN.
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_SPEED_UP, "speed up (rank)"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_SPEED_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_SPEED_DOWN, "speed down (rank)"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_STAMINA_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_STAMINA_DOWN, "stamina down (rank)"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_SHIELD, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_SHIELD, "speed up and shield"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_DOWN_AND_SKILL_SWITCH_BLOCK, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_DOWN_AND_SKILL_SWITCH_BLOCK, "speed down and skill/switch block"));
      codeDictionary.Add(ActionSkillEffectTypeCode.HIDDEN_COURSE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.HIDDEN_COURSE, "hidden course"));
      codeDictionary.Add(ActionSkillEffectTypeCode.HIDDEN_GUIDANCE, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.HIDDEN_GUIDANCE, "hidden guidance"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANDOM_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANDOM_SPEED_UP, "random speed up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.RANK_UP_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.RANK_UP_SPEED_UP, "rank up speed up"));
      // ALL_STAMINA_RECOVERY is a separate key from STAMINA_RECOVERY and MEMBER_STAMINA_RECOVERY,
      // each with its own label.
      codeDictionary.Add(ActionSkillEffectTypeCode.ALL_STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.ALL_STAMINA_RECOVERY, "all stamina recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.MEMBER_SKILL_AND_STAMINA_RECOVERY, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.MEMBER_SKILL_AND_STAMINA_RECOVERY, "member skill and stamina recovery"));
      codeDictionary.Add(ActionSkillEffectTypeCode.KEEP_SPEED_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.KEEP_SPEED_UP, "keep speed up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_POWER_UP, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_POWER_UP, "speed up and power up"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_ANTI_STAMINA_DOWN, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_ANTI_STAMINA_DOWN, "speed up and anti stamina down"));
      codeDictionary.Add(ActionSkillEffectTypeCode.SPEED_UP_AND_STAMINA_COUSUME_ZERO, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.SPEED_UP_AND_STAMINA_COUSUME_ZERO, "speed up and stamina consume zero"));
      codeDictionary.Add(ActionSkillEffectTypeCode.DISABLE_PASSIVE_SKILL, new DocCode<ActionSkillEffectTypeCode>
        (ActionSkillEffectTypeCode.DISABLE_PASSIVE_SKILL, "disable passive skill"));
      codeDictionary.Add(ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_FIX, new DocCode<ActionSkillEffectTypeCode>
          (ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_FIX, "attribute match fix"));
      // HIDDEN_COURSE_AND_GUIDANCE is a separate key from HIDDEN_COURSE and HIDDEN_GUIDANCE, so a
      // caller wanting the label for the combined effect reads this one entry instead of joining
      // the two single labels.
      codeDictionary.Add(ActionSkillEffectTypeCode.HIDDEN_COURSE_AND_GUIDANCE, new DocCode<ActionSkillEffectTypeCode>
          (ActionSkillEffectTypeCode.HIDDEN_COURSE_AND_GUIDANCE, "hidden course and guidance"));

      // The dictionary is built fresh on each call, so changing it, for example replacing a label,
      // affects only the caller that received it.
      return codeDictionary;
    }
  }
}
