/// <summary>
/// One server setting: name and its value as text (e.g. "AI1_DecreaseHP", "35").
/// </summary>
[System.Serializable]
public class sysConfigs
{
    public string name;
    public string value;
}
