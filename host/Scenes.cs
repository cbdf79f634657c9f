// The host's scene list: build index and builder of each scene that the scripts load.
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Maps each scene name that the scripts load to the static builder that creates that scene's
	/// objects.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Pairs every name with a builder delegate, but none is invoked here, so no scene object
		/// exists until a builder runs. Login and MainMenu go through lambdas that capture the
		/// host, because their builders take it as an argument. All the rest are parameterless
		/// method groups.
		/// </summary>
		public static void Register(GameHost host)
		{
			Engine.RegisterScene("Login", () => LoginScene.Build(host));
			Engine.RegisterScene("MainMenu", () => LobbyScene.Build(host));
			// The plain, Timer and MiniTimer variants of a game share one builder class and differ
			// only by the method named.
			Engine.RegisterScene("ERoulette", RouletteScenes.ERoulette);
			Engine.RegisterScene("ERouletteTimer", RouletteScenes.ERouletteTimer);
			Engine.RegisterScene("ERouletteMiniTimer", RouletteScenes.ERouletteMiniTimer);
			Engine.RegisterScene("RouletteNeighbours", NeighbourScenes.Plain);
			Engine.RegisterScene("RouletteNeighboursTimer", NeighbourScenes.Timer);
			Engine.RegisterScene("RouletteNeighboursMiniTimer", NeighbourScenes.MiniTimer);
			Engine.RegisterScene("WheelOfRiches", WheelOfRichesScenes.WheelOfRiches);
			// DiceColor is built by the WheelOfRiches builders, not by the dice ones.
			Engine.RegisterScene("DiceColor", WheelOfRichesScenes.DiceColor);
			Engine.RegisterScene("SicBo", DiceScenes.SicBo);
			Engine.RegisterScene("SicBoTimer", DiceScenes.SicBoTimer);
			Engine.RegisterScene("DiceTwister", DiceScenes.DiceTwister);
			Engine.RegisterScene("DiceTwisterTimer", DiceScenes.DiceTwisterTimer);
			Engine.RegisterScene("JungleWildSlots", SlotScenes.JungleWildSlots);
			Engine.RegisterScene("MahaBharatSlots", SlotScenes.MahaBharatSlots);
			Engine.RegisterScene("SpecialRoulette12", Roulette12Scenes.Plain);
			Engine.RegisterScene("SpecialRoulette12Timer", Roulette12Scenes.Timer);
			// CR is built by the same class as the two SpecialRoulette12 scenes.
			Engine.RegisterScene("CR", Roulette12Scenes.CR);
			Engine.RegisterScene("TripleWheel", TripleWheelScenes.TripleWheel);
			Engine.RegisterScene("TripleWheelTimer", TripleWheelScenes.TripleWheelTimer);
			// THREETIMESINONEROULETTE goes to the triple wheel class, although its builder makes a
			// roulette wheel with reels rather than digit wheels.
			Engine.RegisterScene("THREETIMESINONEROULETTE", TripleWheelScenes.ThreeTimes);
			Engine.RegisterScene("DoubleChance", DoubleChanceScenes.Plain);
			Engine.RegisterScene("DoubleChanceTimer", DoubleChanceScenes.Timer);
			Engine.RegisterScene("RashiWheel", WheelScenes.RashiWheel);
			Engine.RegisterScene("LuckyCricket", WheelScenes.LuckyCricket);
			Engine.RegisterScene("LuckyCricketTimer", WheelScenes.LuckyCricketTimer);
			Engine.RegisterScene("CardRoulette", WheelScenes.CardRoulette);
			Engine.RegisterScene("CardRouletteTimer", WheelScenes.CardRouletteTimer);
			Engine.RegisterScene("SingleChance", WheelScenes.SingleChance);
			Engine.RegisterScene("SingleChanceTimer", WheelScenes.SingleChanceTimer);
			Engine.RegisterScene("AndarBaharTimer", CardScenes.AndarBaharTimer);
			Engine.RegisterScene("CasinoWar", CardScenes.CasinoWar);
			// MiniFlush maps to the list builder and MiniFlushLobby to the table builder.
			Engine.RegisterScene("MiniFlush", CardScenes.MiniFlushList);
			Engine.RegisterScene("MiniFlushLobby", CardScenes.MiniFlushTable);
			Engine.RegisterScene("Blackjack", BlackjackScenes.Blackjack);
			Engine.RegisterScene("JokerPoker", BlackjackScenes.JokerPoker);
			Engine.RegisterScene("Bingo", BingoScenes.Bingo);
			Engine.RegisterScene("SpecialAmRoulette", SpAmScenes.Plain);
			Engine.RegisterScene("SpecialAmRouletteTimer", SpAmScenes.Timer);
			Engine.RegisterScene("SpecialAmRouletteMiniTimer", SpAmScenes.MiniTimer);
			Engine.RegisterScene("SpecialAmRoulette18", SpAmScenes.Plain18);
			Engine.RegisterScene("SpecialAmRoulette18Timer", SpAmScenes.Timer18);
			Engine.RegisterScene("SpecialAmRoulette18MiniTimer", SpAmScenes.MiniTimer18);
			Engine.RegisterScene("RashiBday", RashiBdayScenes.RashiBday);
			// Runs once per Register call, outside every builder, so the lobby pictures are
			// registered before any scene is built.
			LobbyScene.RegisterPictures();
		}
	}
}
