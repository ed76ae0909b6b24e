/*
 * Builds a CloudRow prefab holding three clouds, each with a button and a win-text child, and
 * plays it through the stub host. A press on one cloud must select it once, lock every button,
 * show the win on that cloud only, scale the clouds up and back with ShowSelected, and let Enable
 * and Disable unlock and relock the row.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CloudRowTest : EngineTest
{
	[Fact]
	public void APressLocksTheRowSelectsItsCloudOnceAndTheWinShowsOnIt()
	{
		GameObject prefab = Host.Prefab("CloudRow", p =>
		{
			p.AddComponent<CloudRow>();
			for (int i = 0; i < 3; i++)
			{
				var cloud = Child(p, "cloud").AddComponent<Cloud>();
				cloud.cloudButton = cloud.gameObject.AddComponent<tk2dUIItem>();
				cloud.winText = Child(cloud.gameObject, "win").AddComponent<tk2dTextMesh>();
			}
		});
		CloudRow row = Object.Instantiate(prefab).GetComponent<CloudRow>();
		Cloud[] clouds = row.getAllClouds();
		int selects = 0;
		row.onCloudSelect = r => selects++;
		// Host.Step runs Start on every awoken, enabled behaviour not yet started, so the row and
		// clouds are started before any press.
		Host.Step();

		// The repeat press and the press on cloud 2 must not select again: once all buttons are
		// disabled, Press returns without raising any event.
		clouds[1].cloudButton.Press();
		clouds[1].cloudButton.Press();
		clouds[2].cloudButton.Press();
		Assert.Equal(1, selects);
		Assert.Same(clouds[1], row.GetSelectedCloud());
		Assert.True(clouds.All(c => !c.cloudButton.enabled));

		row.Display(500);
		Assert.Equal("500", clouds[1].winText.text);
		Assert.Equal(new[] { false, true, false }, clouds.Select(c => c.winText.gameObject.activeSelf));

		row.ShowSelected(true);
		Assert.True(clouds.All(c => c.transform.localScale.x > 1f));
		row.ShowSelected(false);
		Assert.True(clouds.All(c => c.transform.localScale == Vector3.one));
		row.Enable();
		Assert.True(clouds.All(c => c.cloudButton.enabled));
		clouds[2].cloudButton.Press();
		Assert.Equal(2, selects);
		Assert.Same(clouds[2], row.GetSelectedCloud());
		// Enable followed by Disable must still leave every button locked.
		row.Enable();
		row.Disable();
		Assert.True(clouds.All(c => !c.cloudButton.enabled));
	}
}
