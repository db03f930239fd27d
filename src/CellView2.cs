/*
 * Declares a cell view type for EnhancedScroller with no members of its own, so it has only what
 * it inherits from EnhancedScrollerCellView.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Lanrovan.Caching;
using Lanrovan.Resource;

public class CellView2 : EnhancedScrollerCellView {

}
