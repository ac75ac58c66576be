namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 生物模板类型, 即设备上的模板类型编号
    /// </summary>
    public enum BioTemplateType
    {
        Finger = 1,
        Face = 2
    }
}
