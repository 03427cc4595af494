/*
 * Holds, for one language, a dictionary for each game code enum that maps every code to its
 * labelled DocCode entry. Instances come only from GetCodeContainer. On the first request for a
 * language it runs the private constructor, whose Setup call fills every property from the
 * matching builder, and then caches the result in a static dictionary. Callers that later ask for
 * the same language get back that same object. A separate static table, independent of language,
 * maps player sub-ranks to their rank tiers.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash;

using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// Sealed and given only a private constructor, so no caller can create or subclass a
	/// container; all access goes through the cached instances of GetCodeContainer.
	/// </summary>
	public sealed class MonsterDashCodeContainer {

		/// <summary>
		/// Every dictionary property has a private setter and is assigned only inside Setup, so
		/// callers cannot replace a dictionary; the Dictionary objects themselves can still be
		/// changed through their own methods, and any such change is seen by every later caller for
		/// that language.
		/// </summary>
		public Dictionary<ActionSkillBurstEffectCode, DocCode<ActionSkillBurstEffectCode>> ActionSkillBurstEffectCodeDictionary { get; private set; }

		public Dictionary<ActionSkillEffectTargetCode, DocCode<ActionSkillEffectTargetCode>> ActionSkillEffectTargetCodeDictionary { get; private set; }

		public Dictionary<ActionSkillEffectTypeCode, DocCode<ActionSkillEffectTypeCode>> ActionSkillEffectTypeCodeDictionary { get; private set; }

		public Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>> AttributeMatchCodeDictionary { get; private set; }

		/// <summary>
		/// Filled by AttributeTypeCodeDictionaryBuilder, which returns null for any language other
		/// than JA, EN or KO, so in a container built for such a language this property is null and
		/// indexing it throws.
		/// </summary>
		public Dictionary<AttributeTypeCode, DocCode<AttributeTypeCode>> AttributeTypeCodeDictionary { get; private set; }

		public Dictionary<DisplayLocationCode, DocCode<DisplayLocationCode>> DisplayLocationCodeDictionary { get; private set; }

		public Dictionary<CampaignTypeCode, DocCode<CampaignTypeCode>> CampaignTypeCodeDictionary { get; private set; }

		/// <summary>
		/// Two separate checkpoint item tables: this one is keyed by effect type, the next by bomb
		/// effect target, and each comes from its own builder in Setup.
		/// </summary>
		public Dictionary<CheckPointItemEffectTypeCode, DocCode<CheckPointItemEffectTypeCode>> CheckPointItemEffectTypeCodeDictionary { get; private set; }

		public Dictionary<CheckPointItemBombEffectTargetCode, DocCode<CheckPointItemBombEffectTargetCode>> CheckPointItemBombEffectTargetCodeDictionary { get; private set; }

		public Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>> EvolutionMaterialTypeCodeDictionary { get; private set; }

		public Dictionary<GachaTypeCode, DocCode<GachaTypeCode>> GachaTypeCodeDictionary { get; private set; }

		public Dictionary<GachaRenderingTypeCode, DocCode<GachaRenderingTypeCode>> GachaRenderingTypeCodeDictionary { get; private set; }

		public Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>> LandformEffectTypeCodeDictionary { get; private set; }

		public Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>> LandformPulseRateCodeDictionary { get; private set; }

		public Dictionary<LeaderSkillEffectTargetCode, DocCode<LeaderSkillEffectTargetCode>> LeaderSkillEffectTargetCodeDictionary { get; private set; }

		/// <summary>
		/// Leader skill codes are split into a target table and an effect type table, in the same
		/// way as the action skill pair near the top.
		/// </summary>
		public Dictionary<LeaderSkillEffectTypeCode, DocCode<LeaderSkillEffectTypeCode>> LeaderSkillEffectTypeCodeDictionary { get; private set; }

		public Dictionary<MailTypeCode, DocCode<MailTypeCode>> MailTypeCodeDictionary { get; private set; }

		public Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>> MailDeliveryTypeCodeDictionary { get; private set; }

		public Dictionary<MailCategoryCode, DocCode<MailCategoryCode>> MailCategoryCodeDictionary { get; private set; }

		public Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>> MedalShopItemTypeCodeDictionary { get; private set; }

		public Dictionary<MissionKindCode, DocCode<MissionKindCode>> MissionKindCodeDictionary { get; private set; }

		public Dictionary<MissionTypeCode, DocCode<MissionTypeCode>> MissionTypeCodeDictionary { get; private set; }

		public Dictionary<MonsterCategoryCode, DocCode<MonsterCategoryCode>> MonsterCategoryCodeDictionary { get; private set; }

		public Dictionary<MonsterDisplayTypeCode, DocCode<MonsterDisplayTypeCode>> MonsterDisplayTypeCodeDictionary { get; private set; }

		public Dictionary<MonsterFamilyCode, DocCode<MonsterFamilyCode>> MonsterFamilyCodeDictionary { get; private set; }

		public Dictionary<MonsterPowerUpTypeCode, DocCode<MonsterPowerUpTypeCode>> MonsterPowerUpTypeCodeDictionary { get; private set; }

		public Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>> MonsterTypeCodeDictionary { get; private set; }

		public Dictionary<PassiveSkillEffectRangeCode, DocCode<PassiveSkillEffectRangeCode>> PassiveSkillEffectRangeCodeDictionary { get; private set; }

		public Dictionary<PassiveSkillEffectTypeCode, DocCode<PassiveSkillEffectTypeCode>> PassiveSkillEffectTypeCodeDictionary { get; private set; }

		/// <summary>
		/// Holds labels for rank tiers only; the link from sub-rank to rank is not stored per
		/// language but in the static PlayerSubRankCodeToPlayerRankDictionary.
		/// </summary>
		public Dictionary<PlayerRankCode, DocCode<PlayerRankCode>> PlayerRankCodeDictionary { get; private set; }

		/// <summary>
		/// Its keys are the sub-rank codes that PlayerSubRankCodeToPlayerRankDictionary maps, so a
		/// sub-rank can be shown either with its own label here or, after that mapping, with its
		/// tier label from PlayerRankCodeDictionary.
		/// </summary>
		public Dictionary<PlayerSubRankCode, DocCode<PlayerSubRankCode>> PlayerSubRankCodeDictionary { get; private set; }

		public Dictionary<PlayTypeCode, DocCode<PlayTypeCode>> PlayTypeCodeDictionary { get; private set; }

		public Dictionary<RaceResultCode, DocCode<RaceResultCode>> RaceResultCodeDictionary { get; private set; }

		public Dictionary<RaceSeriesTrophyCode, DocCode<RaceSeriesTrophyCode>> RaceSeriesTrophyCodeDictionary { get; private set; }

		public Dictionary<RaceTrophyCode, DocCode<RaceTrophyCode>> RaceTrophyCodeDictionary { get; private set; }

		public Dictionary<RareCode, DocCode<RareCode>> RareCodeDictionary { get; private set; }

		public Dictionary<RewardTypeCode, DocCode<RewardTypeCode>> RewardTypeCodeDictionary { get; private set; }

		public Dictionary<RewardBoxTypeCode, DocCode<RewardBoxTypeCode>> RewardBoxTypeCodeDictionary { get; private set; }

		public Dictionary<ScheduleKindCode, DocCode<ScheduleKindCode>> ScheduleKindCodeDictionary { get; private set; }

		public Dictionary<ScheduleTypeCode, DocCode<ScheduleTypeCode>> ScheduleTypeCodeDictionary { get; private set; }

		public Dictionary<StageTypeCode, DocCode<StageTypeCode>> StageTypeCodeDictionary { get; private set; }

		public Dictionary<TeamMemberCode, DocCode<TeamMemberCode>> TeamMemberCodeDictionary { get; private set; }

		public Dictionary<TransViewCode, DocCode<TransViewCode>> TransViewCodeDictionary { get; private set; }

		public Dictionary<ActionSkillSkillOrSwitchBlockCode, DocCode<ActionSkillSkillOrSwitchBlockCode>> ActionSkillSkillOrSwitchBlockCodeDictionary { get; private set; }

		public Dictionary<MailEditorCategoryCode, DocCode<MailEditorCategoryCode>> MailEditorCategoryCodeDictionary { get; private set; }

		public Dictionary<OtherMenuCategoryCode, DocCode<OtherMenuCategoryCode>> OtherMenuCategoryCodeDictionary { get; private set; }

		public Dictionary<SameMonsterRuleCode, DocCode<SameMonsterRuleCode>> SameMonsterRuleCodeDictionary { get; private set; }

		/// <summary>
		/// Filled by PartyTypeCodeDictionaryBuilder, which gives INVALID plus two CPU and player
		/// splits, with the same labels in JA, EN and KO.
		/// </summary>
		public Dictionary<PartyTypeCode, DocCode<PartyTypeCode>> PartyTypeCodeDictionary { get; private set; }

		public Dictionary<PartyPlayEffectTypeCode, DocCode<PartyPlayEffectTypeCode>> PartyPlayEffectTypeCodeDictionary { get; private set; }

		public Dictionary<CourseTypeCode, DocCode<CourseTypeCode>> CourseTypeCodeDictionary { get; private set; }

		/// <summary>
		/// The properties from here down to TutorialStatusCodeDictionary are assigned in Setup in
		/// the same order as they are declared; the ones above are assigned in a slightly different
		/// order, which does not matter because no assignment reads another property.
		/// </summary>
		public Dictionary<AccountStatusCode, DocCode<AccountStatusCode>> AccountStatusCodeDictionary { get; private set; }

		public Dictionary<CourseLaneCode, DocCode<CourseLaneCode>> CourseLaneCodeDictionary { get; private set; }

		public Dictionary<ExtraMemberTypeCode, DocCode<ExtraMemberTypeCode>> ExtraMemberTypeCodeDictionary { get; private set; }

		public Dictionary<FriendRequestApproveCode, DocCode<FriendRequestApproveCode>> FriendRequestApproveCodeDictionary { get; private set; }

		public Dictionary<MailPresentCode, DocCode<MailPresentCode>> MailPresentCodeDictionary { get; private set; }

		public Dictionary<MailStatusCode, DocCode<MailStatusCode>> MailStatusCodeDictionary { get; private set; }

		public Dictionary<MissionStatusCode, DocCode<MissionStatusCode>> MissionStatusCodeDictionary { get; private set; }

		public Dictionary<MonsterBeastiaryStatusCode, DocCode<MonsterBeastiaryStatusCode>> MonsterBeastiaryStatusCodeDictionary { get; private set; }

		public Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>> MonsterBoxLicenseCodeDictionary { get; private set; }

		public Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>> MonsterStatusCodeDictionary { get; private set; }

		public Dictionary<PartyMatchOpenTypeCode, DocCode<PartyMatchOpenTypeCode>> PartyMatchOpenTypeCodeDictionary { get; private set; }

		public Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>> PaymentTypeCodeDictionary { get; private set; }

		public Dictionary<RaceClearRateCode, DocCode<RaceClearRateCode>> RaceClearRateCodeDictionary { get; private set; }

		public Dictionary<RaceGroupCode, DocCode<RaceGroupCode>> RaceGroupCodeDictionary { get; private set; }

		public Dictionary<RaceReturnCode, DocCode<RaceReturnCode>> RaceReturnCodeDictionary { get; private set; }

		public Dictionary<RaceReturnStatusCode, DocCode<RaceReturnStatusCode>> RaceReturnStatusCodeDictionary { get; private set; }

		public Dictionary<RaceSeriesStatusCode, DocCode<RaceSeriesStatusCode>> RaceSeriesStatusCodeDictionary { get; private set; }

		public Dictionary<RaceStatusCode, DocCode<RaceStatusCode>> RaceStatusCodeDictionary { get; private set; }

		public Dictionary<TutorialStatusCode, DocCode<TutorialStatusCode>> TutorialStatusCodeDictionary { get; private set; }

		/// <summary>
		/// Cache with one container per language, shared by all callers because it is static;
		/// nothing here ever removes an entry, so a container stays alive once it has been built.
		/// </summary>
		private static Dictionary<LanguageCode, MonsterDashCodeContainer>	codeContainerDictionary = new Dictionary<LanguageCode, MonsterDashCodeContainer>();

		/// <summary>
		/// On a miss it builds and stores a container, and it then always reads back from the
		/// dictionary. Example: the first call with EN runs Setup and stores the result, and a
		/// second call with EN finds the key and returns the same instance without rebuilding.
		/// </summary>
		public static MonsterDashCodeContainer GetCodeContainer(LanguageCode languageCode) {
			if (!codeContainerDictionary.ContainsKey(languageCode)) {
				// The constructor finishes Setup before the assignment takes place, so only
				// containers whose properties are all set get stored; if a builder throws, nothing
				// is cached and the next call for that language tries again.
				codeContainerDictionary[languageCode] = new MonsterDashCodeContainer( languageCode );
			}
			return codeContainerDictionary[languageCode];
		}

		/// <summary>
		/// Groups each tier's C, B and A sub-ranks under one rank, so SILVER_B gives SILVER and
		/// GOLD_A gives GOLD, while BEGINNER and LEGEND each map alone. There are 17 entries with
		/// distinct keys. The collection initializer adds them with Add, so a repeated key would
		/// throw during type initialization. A sub-rank missing from the table throws
		/// KeyNotFoundException through the indexer, while TryGetValue returns false instead.
		/// </summary>
		public static Dictionary<PlayerSubRankCode, PlayerRankCode> PlayerSubRankCodeToPlayerRankDictionary = new Dictionary<PlayerSubRankCode, PlayerRankCode>{
			{ PlayerSubRankCode.BEGINNER,	PlayerRankCode.BEGINNER },
			{ PlayerSubRankCode.BRONZE_C,	PlayerRankCode.BRONZE },
			{ PlayerSubRankCode.BRONZE_B,	PlayerRankCode.BRONZE },
			{ PlayerSubRankCode.BRONZE_A,	PlayerRankCode.BRONZE },
			{ PlayerSubRankCode.SILVER_C,	PlayerRankCode.SILVER },
			{ PlayerSubRankCode.SILVER_B,	PlayerRankCode.SILVER },
			{ PlayerSubRankCode.SILVER_A,	PlayerRankCode.SILVER },
			{ PlayerSubRankCode.GOLD_C,		PlayerRankCode.GOLD },
			{ PlayerSubRankCode.GOLD_B,		PlayerRankCode.GOLD },
			{ PlayerSubRankCode.GOLD_A,		PlayerRankCode.GOLD },
			{ PlayerSubRankCode.PLATINUM_C,	PlayerRankCode.PLATINUM },
			{ PlayerSubRankCode.PLATINUM_B,	PlayerRankCode.PLATINUM },
			{ PlayerSubRankCode.PLATINUM_A,	PlayerRankCode.PLATINUM },
			{ PlayerSubRankCode.DIAMOND_C,	PlayerRankCode.LEGEND },
			{ PlayerSubRankCode.DIAMOND_B,	PlayerRankCode.LEGEND },
			{ PlayerSubRankCode.DIAMOND_A,	PlayerRankCode.LEGEND },
			{ PlayerSubRankCode.LEGEND,		PlayerRankCode.DASH },
		};

		/// <summary>
		/// Called only from GetCodeContainer; all work is done in Setup, so a container is complete
		/// as soon as construction returns.
		/// </summary>
		private MonsterDashCodeContainer(LanguageCode languageCode) {
			Setup(languageCode);
		}

		/// <summary>
		/// Each line creates a new builder, calls Build with the same language and stores the
		/// result. No line reads any other property, so each assignment stands alone and a new code
		/// table needs only its property plus one line here. A builder that returns null for this
		/// language leaves its property null without stopping the rest.
		/// </summary>
		private void Setup(LanguageCode languageCode) {
			// Builders are created per call and then dropped; only the dictionaries they return
			// stay on the container.
			ActionSkillBurstEffectCodeDictionary = new ActionSkillBurstEffectCodeDictionaryBuilder().Build( languageCode );
			ActionSkillEffectTargetCodeDictionary = new ActionSkillEffectTargetCodeDictionaryBuilder().Build( languageCode );
			ActionSkillEffectTypeCodeDictionary = new ActionSkillEffectTypeCodeDictionaryBuilder().Build( languageCode );
			AttributeMatchCodeDictionary = new AttributeMatchCodeDictionaryBuilder().Build( languageCode );
			// AttributeTypeCodeDictionaryBuilder gives nine entries for JA, EN and KO; for KO the
			// labels match the English ones.
			AttributeTypeCodeDictionary = new AttributeTypeCodeDictionaryBuilder().Build( languageCode );
			DisplayLocationCodeDictionary = new DisplayLocationCodeDictionaryBuilder().Build( languageCode );
			EvolutionMaterialTypeCodeDictionary = new EvolutionMaterialTypeCodeDictionaryBuilder().Build( languageCode );
			CampaignTypeCodeDictionary = new CampaignTypeCodeDictionaryBuilder().Build( languageCode );
			CheckPointItemEffectTypeCodeDictionary = new CheckPointItemEffectTypeCodeDictionaryBuilder().Build( languageCode );
			CheckPointItemBombEffectTargetCodeDictionary = new CheckPointItemBombEffectTargetCodeDictionaryBuilder().Build( languageCode );
			GachaTypeCodeDictionary = new GachaTypeCodeDictionaryBuilder().Build( languageCode );
			GachaRenderingTypeCodeDictionary = new GachaRenderingTypeCodeDictionaryBuilder().Build( languageCode );
			LandformEffectTypeCodeDictionary = new LandformEffectTypeCodeDictionaryBuilder().Build( languageCode );
			LandformPulseRateCodeDictionary = new LandformPulseRateCodeDictionaryBuilder().Build( languageCode );
			LeaderSkillEffectTargetCodeDictionary = new LeaderSkillEffectTargetCodeDictionaryBuilder().Build( languageCode );
			LeaderSkillEffectTypeCodeDictionary = new LeaderSkillEffectTypeCodeDictionaryBuilder().Build( languageCode );
			MailCategoryCodeDictionary = new MailCategoryCodeDictionaryBuilder().Build( languageCode );
			MailDeliveryTypeCodeDictionary = new MailDeliveryTypeCodeDictionaryBuilder().Build( languageCode );
			MailTypeCodeDictionary = new MailTypeCodeDictionaryBuilder().Build( languageCode );
			MedalShopItemTypeCodeDictionary = new MedalShopItemTypeCodeDictionaryBuilder().Build( languageCode );
			MissionKindCodeDictionary = new MissionKindCodeDictionaryBuilder().Build( languageCode );
			MissionTypeCodeDictionary = new MissionTypeCodeDictionaryBuilder().Build( languageCode );
			MonsterCategoryCodeDictionary = new MonsterCategoryCodeDictionaryBuilder().Build( languageCode );
			MonsterDisplayTypeCodeDictionary = new MonsterDisplayTypeCodeDictionaryBuilder().Build( languageCode );
			MonsterFamilyCodeDictionary = new MonsterFamilyCodeDictionaryBuilder().Build( languageCode );
			MonsterPowerUpTypeCodeDictionary = new MonsterPowerUpTypeCodeDictionaryBuilder().Build( languageCode );
			MonsterTypeCodeDictionary = new MonsterTypeCodeDictionaryBuilder().Build( languageCode );
			PassiveSkillEffectRangeCodeDictionary = new PassiveSkillEffectRangeCodeDictionaryBuilder().Build( languageCode );
			PassiveSkillEffectTypeCodeDictionary = new PassiveSkillEffectTypeCodeDictionaryBuilder().Build( languageCode );
			// The rank and sub-rank label tables are built per language here, while the mapping
			// between the two enums is the static table above and is not rebuilt per container.
			PlayerRankCodeDictionary = new PlayerRankCodeDictionaryBuilder().Build( languageCode );
			PlayerSubRankCodeDictionary = new PlayerSubRankCodeDictionaryBuilder().Build( languageCode );
			PlayTypeCodeDictionary = new PlayTypeCodeDictionaryBuilder().Build( languageCode );
			RaceResultCodeDictionary = new RaceResultCodeDictionaryBuilder().Build( languageCode );
			RaceSeriesTrophyCodeDictionary = new RaceSeriesTrophyCodeDictionaryBuilder().Build( languageCode );
			RaceTrophyCodeDictionary = new RaceTrophyCodeDictionaryBuilder().Build( languageCode );
			RareCodeDictionary = new RareCodeDictionaryBuilder().Build( languageCode );
			RewardTypeCodeDictionary = new RewardTypeCodeDictionaryBuilder().Build( languageCode );
			RewardBoxTypeCodeDictionary = new RewardBoxTypeCodeDictionaryBuilder().Build( languageCode );
			ScheduleKindCodeDictionary = new ScheduleKindCodeDictionaryBuilder().Build( languageCode );
			ScheduleTypeCodeDictionary = new ScheduleTypeCodeDictionaryBuilder().Build( languageCode );
			StageTypeCodeDictionary = new StageTypeCodeDictionaryBuilder().Build( languageCode );
			TeamMemberCodeDictionary = new TeamMemberCodeDictionaryBuilder().Build( languageCode );
			TransViewCodeDictionary = new TransViewCodeDictionaryBuilder().Build( languageCode );
			ActionSkillSkillOrSwitchBlockCodeDictionary = new ActionSkillSkillOrSwitchBlockCodeDictionaryBuilder().Build( languageCode );
			MailEditorCategoryCodeDictionary = new MailEditorCategoryCodeDictionaryBuilder().Build( languageCode );
			OtherMenuCategoryCodeDictionary = new OtherMenuCategoryCodeDictionaryBuilder().Build( languageCode );
			SameMonsterRuleCodeDictionary = new SameMonsterRuleCodeDictionaryBuilder().Build( languageCode );
			// PartyTypeCodeDictionaryBuilder returns the same three labels for JA, EN and KO, so
			// this table looks the same in those containers.
			PartyTypeCodeDictionary = new PartyTypeCodeDictionaryBuilder().Build( languageCode );
			PartyPlayEffectTypeCodeDictionary = new PartyPlayEffectTypeCodeDictionaryBuilder().Build( languageCode );
			CourseTypeCodeDictionary = new CourseTypeCodeDictionaryBuilder().Build( languageCode );
			AccountStatusCodeDictionary = new AccountStatusCodeDictionaryBuilder().Build( languageCode );
			CourseLaneCodeDictionary = new CourseLaneCodeDictionaryBuilder().Build( languageCode );
			ExtraMemberTypeCodeDictionary = new ExtraMemberTypeCodeDictionaryBuilder().Build( languageCode );
			FriendRequestApproveCodeDictionary = new FriendRequestApproveCodeDictionaryBuilder().Build( languageCode );
			MailPresentCodeDictionary = new MailPresentCodeDictionaryBuilder().Build( languageCode );
			MailStatusCodeDictionary = new MailStatusCodeDictionaryBuilder().Build( languageCode );
			MissionStatusCodeDictionary = new MissionStatusCodeDictionaryBuilder().Build( languageCode );
			MonsterBeastiaryStatusCodeDictionary = new MonsterBeastiaryStatusCodeDictionaryBuilder().Build( languageCode );
			MonsterBoxLicenseCodeDictionary = new MonsterBoxLicenseCodeDictionaryBuilder().Build( languageCode );
			MonsterStatusCodeDictionary = new MonsterStatusCodeDictionaryBuilder().Build( languageCode );
			PartyMatchOpenTypeCodeDictionary = new PartyMatchOpenTypeCodeDictionaryBuilder().Build( languageCode );
			PaymentTypeCodeDictionary = new PaymentTypeCodeDictionaryBuilder().Build( languageCode );
			RaceClearRateCodeDictionary = new RaceClearRateCodeDictionaryBuilder().Build( languageCode );
			RaceGroupCodeDictionary = new RaceGroupCodeDictionaryBuilder().Build( languageCode );
			RaceReturnCodeDictionary = new RaceReturnCodeDictionaryBuilder().Build( languageCode );
			RaceReturnStatusCodeDictionary = new RaceReturnStatusCodeDictionaryBuilder().Build( languageCode );
			// The builder here is RaceSeriesStatusCodeCodeDictionaryBuilder; the property it fills
			// still follows the usual naming.
			RaceSeriesStatusCodeDictionary = new RaceSeriesStatusCodeCodeDictionaryBuilder().Build( languageCode );
			RaceStatusCodeDictionary = new RaceStatusCodeDictionaryBuilder().Build( languageCode );
			// This is the last assignment; once it returns, construction ends and GetCodeContainer
			// can cache the container.
			TutorialStatusCodeDictionary = new TutorialStatusCodeCodeDictionaryBuilder().Build( languageCode );
		}
	}
}
