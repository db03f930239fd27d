/// <summary>
/// A reply or push read from the player's queue. reqseq is the sequence of the request it answers;
/// content is the payload, read again as the DTO the action names.
/// </summary>
[System.Serializable]
public class RMQMessageDtoRet
{
    public string action;
    public int returncode;
    public long timestamp;
    public int reqseq;
    public object content;
    public string crc;
}
