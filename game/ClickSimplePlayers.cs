using System;

/// <summary>
/// A kit button of Menu_1: its press goes to mainControl.clickedPlayer, which marks it.
/// </summary>
[Serializable]
public class ClickSimplePlayers : ClickSimple
{
}
