/*
 * Describes a text entry tied to a source computation type and a flag, read-only from outside; the
 * constructor's positivewhenfulfilled argument becomes PositiveWhenOcurred.
 */
#nullable enable
using System.Xml.Serialization;

namespace TELVINO.ConTeSt.Results {
	public class RSDoubleBasedStringSpec {
		
		public RSSourceCompTypeEnum SourceComp {
			get;
			private set;
		}

		public bool PositiveWhenOcurred {
			get;
			private set;
		}

		public string Text {
			get;
			private set;
		}

		public RSDoubleBasedStringSpec(string str, RSSourceCompTypeEnum sourcecomp, bool positivewhenfulfilled) {
			SourceComp = sourcecomp;
			PositiveWhenOcurred = positivewhenfulfilled;
			Text = str;
		}
	}
}
