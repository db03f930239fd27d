/*
 * Drives a chat panel in which a Unity EnhancedScroller lists chat messages and an input field
 * sends filtered text through the scene's ChatManager. Start registers this object as the
 * scroller's delegate and finds the managers, and ShowPublicMessage loads the shared message list
 * into _chatData. The scroller then calls GetNumberOfCells, GetCellViewSize and GetCellView to lay
 * out and fill cells, and LateUpdate reloads once more a frame later and scrolls near the newest
 * messages.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using EnhancedUI;

public class SlotData
{
    public Sprite[] sprite;
}

public class ChatSlotController : CurrencyChangeBase, IEnhancedScrollerDelegate
{
    public GameObject tips_notEnoughDiamond;
    public UnityEngine.UI.Text txt_FreeChatNum;
    public UnityEngine.UI.Text txt_ForceChatCost;
    public GameObject button_send;
    public GameObject button_forceSend;

    public EnhancedScrollerCellView chatCellView;
    public EnhancedScroller scroller;
    public UnityEngine.UI.InputField inputfield;

	private ChatManager chatmanager;
    private CC_GameManager gamemanager;
    /// <summary>
    /// Shared list read by all three scroller delegate methods; while it is null the scroller
    /// reports zero cells.
    /// </summary>
    private SmallList<ChatMessageBase> _chatData;

    public bool b_worldChating = true;
    /// <summary>
    /// Frame countdown for the delayed reload: -1 means idle, and ShowPublicMessage sets it to 1.
    /// </summary>
    private int _reloadScrollerFrameCountLeft = -1;
    // Use this for initialization
	void Start () 
    {
        // The delegate must be set before any ReloadData call, because the scroller asks this
        // object for cell counts and sizes.
        scroller.Delegate = this;

		if (FindObjectOfType (typeof(ChatManager))) 
		{
			chatmanager = (ChatManager)FindObjectOfType(typeof(ChatManager));
		}
        if (FindObjectOfType(typeof(CC_GameManager)))
        {
            gamemanager = (CC_GameManager)FindObjectOfType(typeof(CC_GameManager));
        }
        RefreshWorldChatButton();
	}

    /// <summary>
    /// When the free-chat label is assigned, the force-send button shows the diamond cost, and the
    /// plain send button is hidden.
    /// </summary>
    void RefreshWorldChatButton()
    {
        if(txt_FreeChatNum)
        {
            txt_ForceChatCost.text = CurrencySingleton.DiamondCostForceWorldChat.ToString();
            button_forceSend.SetActive(true);
            button_send.SetActive(false);
        }
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
    public void Bttn_SendFriendMessage()
    {
		if(!chatmanager)
		    return;
        if (string.IsNullOrEmpty(inputfield.text))
            return;
        string stmpContent = inputfield.text;
        // senti words system
        stmpContent = SentiWordsSingleton.s_CheckSentiWord(stmpContent);
    }

    [Beebyte.Obfuscator.SkipRenameAttribute]
	public void Bttn_SendWorldMessage ()
	{
		if(!chatmanager)
			return;
        if (string.IsNullOrEmpty(inputfield.text))
            return;
        string stmpContent = inputfield.text;
        // senti words system
        stmpContent = SentiWordsSingleton.s_CheckSentiWord(stmpContent);
        // The input is cleared and the buttons refreshed only when the manager reports the send
        // succeeded, so the text stays for a retry.
        if (chatmanager.SendMessagePublic(stmpContent, null))
        {
            inputfield.text = string.Empty;
            RefreshWorldChatButton();
        }
	}

    public void ShowPublicMessage(bool b_worldmsg)
    {
        _chatData = SocialSingleton._friendChatData;
        if (_chatData == null)
            return;
        RectTransform scrollerRectT = scroller.GetComponent<RectTransform>();
        Vector2 originalSize = scrollerRectT.sizeDelta;
        // The height is stretched to float.MaxValue only while ReloadData runs and is restored
        // right after.
        scrollerRectT.sizeDelta = new Vector2(originalSize.x, float.MaxValue);
        scroller.ReloadData();
        scrollerRectT.sizeDelta = originalSize;
        _reloadScrollerFrameCountLeft = 1;
    }

    void LateUpdate()
    {
        if(_reloadScrollerFrameCountLeft != -1)
        {
            // With a countdown of 1, the first LateUpdate only decrements it to 0, and the second
            // reloads and drops it to -1, which stops further reloads.
            if(_reloadScrollerFrameCountLeft < 1)
            {
                scroller.ReloadData();
                scroller.ReloadData();
                // With 8 messages this jumps to data index 3, so the last five are in view, and
                // with five or fewer it stays put.
                if (_chatData.Count > 5)
                    scroller.JumpToDataIndex(_chatData.Count - 5);
            }
            _reloadScrollerFrameCountLeft--;
        }
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        if (this._chatData != null)
        {
            return this._chatData.Count;
        }
        else
            return 0;
    }
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // A message with no positive cellSize gets 200, and otherwise 100 is added, so a cellSize
        // of 60 yields 160.
        return this._chatData[dataIndex].cellSize <= 0 ? 200 : this._chatData[dataIndex].cellSize + 100;
    }
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        ChatSlotCellView cellView = null;
        // The cell is requested through the scroller from the chatCellView prefab, and its local
        // position is reset before SetData fills it.
        cellView = scroller.GetCellView(this.chatCellView) as ChatSlotCellView;
        cellView.name = "ChatMessage_" + dataIndex.ToString();
        cellView.transform.localPosition = Vector3.zero;
        cellView.SetData(dataIndex, this._chatData[dataIndex], gamemanager);
        return cellView;
    }
}
