/*
 * Checks that a fresh first launch lands in the Gameplay scene, logs the start, signs the local
 * user in and initializes purchasing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainMenuLoadsGameplayWithStoreAndSignIn()
    {
        Game.Fresh();
        Game.Launch();
        Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
        Assert.Contains("GAME STARTED. SCORE SETTED", Game.Log);
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("IAPManager. initialized.", Game.Log);
    }
}
