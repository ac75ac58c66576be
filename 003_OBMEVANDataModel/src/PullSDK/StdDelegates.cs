namespace OBMEVAN.Data.Model.PullSDK
{
    /// <summary>
    /// 独立式门禁采集到指纹 (质量分数)
    /// </summary>
    public delegate void STD_FingerFeature(int Score);

    /// <summary>
    /// 独立式门禁登记指纹完成 (结果 0 为成功)
    /// </summary>
    public delegate void STD_OnEnrollFinger(string Pin, int FingerIndex, int ActionResult, int TemplateLength);
}
