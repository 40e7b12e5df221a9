/*
 * Describes one purchasable entry; Serializable lets Unity save and edit lists of it in the
 * inspector.
 */
using System;

namespace AndroidBean
{
	[Serializable]
	public class AlvaraPay_Bean{

		public string billingcode = string.Empty;
		public int billingtype = 0;
		public int billingmode = 0;
		public string billingprice;
		public string billingspar;
		public string billingname = string.Empty;
		public string iso;
		public string desc;
	}
}
