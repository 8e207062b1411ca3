/*
 * Plain data holders with public fields and properties and no behaviour. They hold test timing and
 * averaging settings, a test's channel type, mode, ranges and channel numbers, and a versioned set
 * of integer lists grouped under PMU and DPS names.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.Visa;
using Ivi.Visa;

using Newtonsoft.Json;

namespace Ixvotor.User.Program
{
    public class TestParaSet
    {
        public int delayMs;
        public int avgTimes;
        public double samDelay;
   }

		public class TestInfoSet
		{
			public string chType;
			public string Mode;

			public List<string> Range;
			public List<int> Channel;
		}

		public class Json
		{
			public int Version 
			{ get; set; }
  
			public bool Default
			{ get; set; }

			public List<int> PMU_FVMV
			{ get; set; }
   
			public List<int> PMU_FVMI
			{ get; set; }
   
			public List<int> PMU_FIMV
				{ get; set; }
    
				public List<int> PMU_FZMV
				{ get; set; }
    
				public List<int> DPS_FVMV
				{ get; set; }
  
				public List<int> DPS_FVMI
				{ get; set; }
    
				public List<int> DPS_FIMV
				{ get; set; }
		}  

}
