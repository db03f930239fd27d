/// <summary>
/// Short copy of a MessageNewBase for the player's list: id prefixed "n_", numbers parsed.
/// </summary>
[System.Serializable]
public class MessageNewBaseSimp
{
    public string id;
    public string uid;
    public string type;
    public string title;
    public string content;
    public string extra;
    public int forbit_c;
    public int pop;
    public int have_r;
    public int n_c;
    public int n_d;
    public int n_e;
    public int n_h;
    public int n_ho;
    public int n_w;
    public int r_h;
    public int r_ho;
    public int r_w;
}
