/*
 * Kinds of slide layout that Layout.Type may hold; since Type is nullable, a layout can also hold
 * no kind at all.
 */
namespace Talretec.Model.Presentation
{
	/// <summary> 슬라이드 레이아웃 </summary>
	public enum eLayoutType
	{
		blank,
		chart,
		chartAndTx,
		clipArtAndTx,
		clipArtAndVertTx,
		cust,
		dgm,
		fourObj,
		mediaAndTx,
		obj,
		objAndTwoObj,
		objAndTx,
		objOnly,
		objOverTx,
		objTx,
		picTx,
		secHead,
		tbl,
		title,
		titleOnly,
		twoColTx,
		twoObj,
		twoObjAndObj,
		twoObjAndTx,
		twoObjOverTx,
		twoTxTwoObj,
		tx,
		txAndChart,
		txAndClipArt,
		txAndMedia,
		txAndObj,
		txAndTwoObj,
		txOverObj,
		vertTitleAndTx,
		vertTitleAndTxOverChart,
		vertTx
	} // eLayoutType
} // Talretec.Model.Presentation
