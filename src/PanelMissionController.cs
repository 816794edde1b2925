/*
 * Mission panel that closes on Escape unless it is animating. It then returns to the panel popped
 * from Context's stack, or to the map when nothing can be popped.
 */
using UnityEngine;
using UniRx;

public class PanelMissionController : BaseSubPanel {

	public override bool OnPressEscape ()
	{
		if (isRuning)
			return false;
		
		Close ();

		return true;
	}

	public override void Close ()
	{
		onClosePanel = () =>
		{
			if (Context.CanPopPanel())
			{
				PanelEnum _panelEnum = Context.PopPanel();
				Context.PushMessage(_panelEnum);
			}else
			{
				MessageBroker.Default.Publish(new MainMenuMessages.MapPanelMessage());
			}
		};

		PlayDisAppear();

		if (Context.isIngame)
		{
			Context.isOpenSwitch = false;
		}
	}

	public void Disable()
	{
		this.gameObject.SetActive(false);
	}
}
