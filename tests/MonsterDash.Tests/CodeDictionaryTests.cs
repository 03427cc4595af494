/*
 * Checks the language-keyed code-name dictionaries of the SDK's CodeContainer and the game's
 * MonsterDashCodeContainer, the daily schedule window, and the id validators. Each container is
 * fetched by language code, and its dictionaries are indexed by enum value to give entries whose
 * codeName is compared. When a container does not handle a language, its dictionaries come back
 * null instead of throwing. The schedule test places the day boundary at 04:00 and checks both
 * sides of it to the second.
 */
using System;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Schedule;
using Gallerex.Sdk.Codes;
using Xunit;

namespace MonsterDash.Tests
{
    public class CodeDictionaryTests
    {
        /// <summary>
        /// Language and platform entries hold short codes or the platform's name, not translated
        /// words, so "ja", "ko" and "Android" are expected from either container.
        /// </summary>
        [Fact]
        public void SdkCodeNamesInJapaneseAndEnglishWithHeaderNames()
        {
            CodeContainer ja = CodeContainer.GetCodeContainer(LanguageCode.JA);
            CodeContainer en = CodeContainer.GetCodeContainer(LanguageCode.EN);
            Assert.Equal("男", ja.GenderTypeCodeDictionary[GenderTypeCode.MALE].codeName);
            Assert.Equal("不明", ja.BloodTypeCodeDictionary[BloodTypeCode.UNKNOWN].codeName);
            Assert.Equal("AB", en.BloodTypeCodeDictionary[BloodTypeCode.AB].codeName);
            Assert.Equal("maintenance", en.AppModeDictionary[AppMode.MAINTENANCE].codeName);
            Assert.Equal("ja", ja.LanguageCodeNameDictionary[LanguageCode.JA].codeName);
            Assert.Equal("ko", en.LanguageCodeNameDictionary[LanguageCode.KO].codeName);
            Assert.Equal("Android", ja.PlatformCodeNameDictionary[PlatformCode.ANDROID].codeName);
        }

        [Fact]
        public void GameCodeNamesInJapaneseEnglishAndKorean()
        {
            MonsterDashCodeContainer ja = MonsterDashCodeContainer.GetCodeContainer(LanguageCode.JA);
            MonsterDashCodeContainer ko = MonsterDashCodeContainer.GetCodeContainer(LanguageCode.KO);
            Assert.Equal("レア度３", ja.RareCodeDictionary[RareCode.RARE_3].codeName);
            Assert.Equal("火", ja.AttributeTypeCodeDictionary[AttributeTypeCode.FIRE].codeName);
            Assert.Equal("報酬受取り済み", ja.MissionStatusCodeDictionary[MissionStatusCode.RECIEVED].codeName);
            // ToString on an entry gives the lowercase code "fire" even from the KO container, so
            // it is not the same as the entry's codeName.
            Assert.Equal("fire", ko.AttributeTypeCodeDictionary[AttributeTypeCode.FIRE].ToString());
            // Only the presence of the EN tutorial status dictionary is checked, not its names.
            Assert.NotNull(MonsterDashCodeContainer.GetCodeContainer(LanguageCode.EN).TutorialStatusCodeDictionary);
            // The sub-rank to rank map is static on the type rather than per language: DIAMOND_B
            // belongs to LEGEND.
            Assert.Equal(PlayerRankCode.LEGEND,
                MonsterDashCodeContainer.PlayerSubRankCodeToPlayerRankDictionary[PlayerSubRankCode.DIAMOND_B]);
        }

        [Fact]
        public void UnhandledLanguageGivesNoDictionary()
        {
            // KO is handled by MonsterDashCodeContainer but not by CodeContainer, so the same
            // language gives names in one container and null in the other.
            Assert.Null(CodeContainer.GetCodeContainer(LanguageCode.KO).GenderTypeCodeDictionary);
            Assert.Null(MonsterDashCodeContainer.GetCodeContainer(LanguageCode.FR).RareCodeDictionary);
        }

        [Fact]
        public void DailyScheduleRunsFromFourToFourAndIdsAreValidated()
        {
            // A time of 03:59 still falls in the previous window, which runs from 04:00 of the day
            // before to 03:59:59 of the given day.
            ScheduleDate before = ScheduleDate.getDailyScheduleDate(new DateTime(2026, 3, 1, 3, 59, 0));
            Assert.Equal(new DateTime(2026, 2, 28, 4, 0, 0), before.StartDateTime);
            Assert.Equal(new DateTime(2026, 3, 1, 3, 59, 59), before.EndDateTime);
            // At exactly 04:00 a new window opens; isWithin accepts its last second and rejects
            // the next 04:00, so the end is inclusive at one-second precision.
            ScheduleDate after = ScheduleDate.getDailyScheduleDate(new DateTime(2026, 3, 1, 4, 0, 0));
            Assert.True(after.isWithin(new DateTime(2026, 3, 2, 3, 59, 59)));
            Assert.False(after.isWithin(new DateTime(2026, 3, 2, 4, 0, 0)));
            // INVALID_ID is rejected while zero is a valid id; a muid of -1 is invalid and 1 is
            // valid.
            Assert.False(Validator.isValidId(MonsterDashConstants.INVALID_ID));
            Assert.True(Validator.isValidId(0));
            Assert.False(Validator.isValidMuid(-1L));
            Assert.True(Validator.isValidMuid(1L));
        }
    }
}
