/// <summary>
/// Lists 21 values numbered 0 to 20 in declared order, with StartMessage first and FinalWindow
/// last.
/// </summary>
public enum UInames {StartMessage = 0, ArrowAnimToLeft, LandscapePanel, MenuPanel, DownPanel, LevelName, TargetLeftPanel, TargetLeftUI, TurnsImage, TurnsLeftUI, 
	TargetLeftHint, TurnsLeftHint, GoldIcon, MoreGold, Gold, GoldHint, HelpHint, BackButton, ShopPanel, TipsCaption, FinalWindow};
