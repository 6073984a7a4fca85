namespace CALDETEC.Web
{
	//保存和报表表结构接近的字段的相关信息
	internal struct repObject
	{
		/// <summary>
		/// This is a value type: edit a copy and assign it back, or the stored element stays
		/// unchanged.
		/// </summary>
		public string roId;						//存储XML文件中的字段名
		public int roLeft;						//字标左边
		public int roTop;						//字号的上边
		public string roText;					//存储XML文件中的caption
		public int roHandleID;					//临时存储该要素的序号
		public int roType;						//存储XML文件中的type可以为:0标签,1字段框
		public string roFontName;				//同样的都是字段框所使用
		public string roFontSize;
		public string roFontColor;
		public int roPosition;					//存储显示的位置
		public int roWidth;						//生成label或文本框的宽度
	}
}
