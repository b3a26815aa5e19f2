/*
 * Tests the ad banner on the game-over screen and the rule on which ad links may open. Each case
 * starts a local ad server and points HttpClient at it through the default proxy. It then runs the
 * mission clock out so the game-over screen appears, and checks the log and the banner texture.
 * The link rule is a private static method, so the second test reaches it by reflection.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>
	/// Port 0 lets the system pick a free port, which is then read back for the proxy address. With
	/// 0.1 s left on the clock, waiting 0.3 s ends the mission, so the banner is requested.
	/// </summary>
	static TcpListener Serve(string link)
	{
		Game.Load("Loading");
		TcpListener server = AdServer.Start(0, link);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
		Game.Mission.time = 0.1f;
		Game.Play("wait 0.3");
		return server;
	}

	[Fact]
	public void GameOverBannerLoadsOpensItsLinkAndReloads()
	{
		TcpListener server = Serve("market://details?id=house.ad");
		try
		{
			UITexture banner = Game.Get<UITexture>("banner");
			Assert.NotNull(GameObject.Find("housead"));
			Assert.Equal(320, banner.mainTexture.width);
			Assert.Equal(100, banner.mainTexture.height);
			// Clearing the texture makes the reload visible: it stays null 4.9 s after the tap and
			// is back by 5.4 s.
			banner.mainTexture = null;
			Game.Play("tap banner\nwait 0.1");
			Assert.Contains("Application.OpenURL market://details?id=house.ad", Game.log.ToString());
			Game.Play("wait 4.8");
			Assert.Null(banner.mainTexture);
			Game.Play("wait 0.5");
			Assert.Equal(320, banner.mainTexture.width);
		}
		finally { server.Stop(); }
		// A relative link still logs the click but must not reach Application.OpenURL.
		server = Serve("/relative");
		try
		{
			Game.Play("tap banner\nwait 0.1");
			Assert.Contains("click", Game.log.ToString());
			Assert.DoesNotContain("OpenURL", Game.log.ToString());
		}
		finally { server.Stop(); HttpClient.DefaultProxy = Game.NoAdServer; }

		// With no ad server, the game over and a tap on the empty banner go on without an exception.
		Game.Load("Loading");
		Game.Mission.time = 0.1f;
		Game.Play("wait 0.3\ntap banner\nwait 0.1");
		Assert.Contains("failed", Game.log.ToString());
		Assert.DoesNotContain("Exception", Game.log.ToString());
	}

	[Fact]
	public void OnlyAbsoluteHttpHttpsAndMarketLinksOpen()
	{
		// IsOpenableLink is non-public and static, so it is looked up with those binding flags and
		// invoked with a null instance.
		MethodInfo rule = typeof(houseadnew).GetMethod("IsOpenableLink", BindingFlags.NonPublic | BindingFlags.Static);
		Func<string, bool> opens = link => (bool)rule.Invoke(null, new object[] { link });
		foreach (string link in new[] { "http://a.example/x", " https://a.example/ ", "market://details?id=1" }) Assert.True(opens(link), link);
		foreach (string link in new[] { null, "", "  ", "/relative", "ads/1", "ftp://a.example/", "javascript:alert(1)" }) Assert.False(opens(link), link);
	}
}
