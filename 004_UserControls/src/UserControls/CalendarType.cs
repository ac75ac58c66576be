namespace UserControls
{
	/// <summary>
	/// 日历类型: 公历, 伊朗历, 伊斯兰历
	/// </summary>
	public enum CalendarType
	{
		Type_EN = 0,
		Type_IR = 1,
		Type_AR = 2
	}
}
