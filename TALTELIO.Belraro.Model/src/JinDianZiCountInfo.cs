/*
 * Holds three int counts, JinDianziNum, AcceptJinDianziNum and ScoreCount, all starting at 0. No
 * rule ties them together, so AcceptJinDianziNum may exceed JinDianziNum.
 */
using System;

namespace TALTELIO.Belraro.Model
{
    [Serializable()]
    public class JinDianZiCountInfo
    {
		private int jinDianziNum;
		private int acceptJinDianziNum;
		private int scoreCount;

		public int JinDianziNum
		{
			get { return jinDianziNum; }
			set { jinDianziNum = value; }
		}
		
		public int AcceptJinDianziNum
		{
			get { return acceptJinDianziNum; }
			set { acceptJinDianziNum = value; }
		}

		public int ScoreCount
		{
			get { return scoreCount; }
			set { scoreCount = value; }
		}
		
	}
}
