/// <summary>
/// One public message as the publicmessage script sends it, every value as text. id "0" is the
/// gate message; extra "ios"/"android" keeps a message on that platform.
/// </summary>
[System.Serializable]
public class MessageNewBase
{
    public string id;
    public string uid;
    public string type;
    public string title;
    public string content;
    public string extra;
    public string forbit_c;
    public string pop;
    public string have_r;
    public string n_c;
    public string n_d;
    public string n_e;
    public string n_h;
    public string n_ho;
    public string n_w;
    public string r_h;
    public string r_ho;
    public string r_w;
}
