using System.Collections.Generic;

/// <summary>
/// A group of live events of one type, as ActiveEventSingleton.activePromotionList and
/// SystemEmailList hold them. activities is ordered by weight.
/// </summary>
[System.Serializable]
public class ServeData_ActivePromotion
{
    public ActiveEventTypeEnum sharedType;
    public List<ServeData_ActiveEvent> activities;
}
