using System;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Com.Nornelia.Apply.Control
{
	/// <summary>
	/// 自定义的Repeater控件，解决Repeater控件没有OnLoad事件时刷新数据重复的问题
	/// </summary>
	public class BaseRepeater : Repeater
	{
		/// <summary>
		/// Adds no setup; the OnLoad override below turns view state off whenever the control is
		/// visible.
		/// </summary>
		public BaseRepeater()
		{
			
		}

		/// <summary>
		/// 可见时关闭视图状态保存功能
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// 可见说明是显示的数据已经改变
			if (Visible)
				EnableViewState=false;
		}

	}
}
