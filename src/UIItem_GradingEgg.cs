/*
 * Shows the rewards of one egg of a cup tier, picked by eggindex from
 * differentEggRewardThisCupTier, or dash placeholders when isplaceholder is set. Each text
 * reference is optional and skipped when unassigned.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
public class UIItem_GradingEgg : MonoBehaviour
{
    public Text txt_Diamond;
    public Text txt_CoinRange;
    public Text txt_WeaponNum;
    public Text txt_HeroNum;
    public Text txt_HeroOutlookNum;
    
    public void Refresh(CupListBase m_cupbase, int eggindex, CC_GameManager gamemanager, bool isplaceholder)
    {
        if (!isplaceholder)
        {
            EggRewardBase differenteggreward = new EggRewardBase();
            differenteggreward = m_cupbase.differentEggRewardThisCupTier[eggindex];
            if ((bool)this.txt_Diamond)
            {
                // A diamond count of zero leaves the text empty instead of showing 0.
                this.txt_Diamond.text = ((differenteggreward.Diamond != 0) ? differenteggreward.Diamond.ToString() : string.Empty);
            }
            if ((bool)this.txt_CoinRange)
            {
                // Equal bounds show a single number; otherwise the text is the range, so 100 and
                // 250 give "100-250".
                if (differenteggreward.minCoin == differenteggreward.maxCoin)
                {
                    this.txt_CoinRange.text = differenteggreward.minCoin.ToString();
                }
                else
                {
                    this.txt_CoinRange.text = differenteggreward.minCoin + "-" + differenteggreward.maxCoin;
                }
            }
            if ((bool)this.txt_WeaponNum)
            {
                this.txt_WeaponNum.text = differenteggreward.WeaponCardNum.ToString();
            }
            if ((bool)this.txt_HeroNum)
            {
                // Hero and skin rows hide the text's parent object when the count is zero, so the
                // whole row disappears. The text is written either way.
                this.txt_HeroNum.transform.parent.gameObject.SetActive(differenteggreward.HeroCardNum != 0);
                this.txt_HeroNum.text = differenteggreward.HeroCardNum.ToString();
            }
            if ((bool)this.txt_HeroOutlookNum)
            {
                this.txt_HeroOutlookNum.transform.parent.gameObject.SetActive(differenteggreward.HeroOutlookCardNum != 0);
                this.txt_HeroOutlookNum.text = differenteggreward.HeroOutlookCardNum.ToString();
            }
        }
        else
        {
            // Placeholder mode only writes dashes and leaves row visibility as an earlier refresh
            // set it.
            if ((bool)this.txt_Diamond)
            {
                this.txt_Diamond.text = "---";
            }
            if ((bool)this.txt_CoinRange)
            {
                this.txt_CoinRange.text = "------";
            }
            if ((bool)this.txt_WeaponNum)
            {
                this.txt_WeaponNum.text = "--";
            }
            if ((bool)this.txt_HeroNum)
            {
                this.txt_HeroNum.text = "--";
            }
            if ((bool)this.txt_HeroOutlookNum)
            {
                this.txt_HeroOutlookNum.text = "--";
            }
        }
    }
}
