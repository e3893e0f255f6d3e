// The menu jobs (JOBS.md J01, J03-J08, J22, J23, J27), run through the menu scene.
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void EvolvePurchaseTakesThePriceAndRaisesTheCounter () {
		UserPrefs.totalCoins = 120;
		Click ("btnEvolve");
		Assert.Equal (GameManager.GameState.EVOLVEMENU, State);
		Click ("btnAttacKPurchase");
		Assert.Equal (70, UserPrefs.totalCoins);
		Assert.Equal (2, UserPrefs.AttackBarCounter);
		Assert.Equal ("bar-fill", Find ("Attackbar_2").GetComponentInChildren<UISprite> ().spriteName);
		Click ("btnHealthPurchase");
		Assert.Equal (20, UserPrefs.totalCoins);
		Click ("btnEnergyPurchase");
		Assert.Equal (20, UserPrefs.totalCoins);
		Assert.Equal (1, UserPrefs.EnergyBarCounter);
		Click ("btnBack");
		Assert.Equal (GameManager.GameState.MAINMENU, State);
		Assert.Equal ("20", Label ("Coins"));
	}
}
