using System.Windows.Forms;

using C1.Win.C1Input;

using TelneTo;
using TelneTo.UI;
using MsfView;

namespace MsfPointCloudViewer.ViewSettingsUI {
	/// <summary>
	/// 사용자 설정 뷰세팅을 각각의 그리기 도구에 전달하는 역할 
	/// </summary>
	internal partial class ViewSettingsFace {
		/// <summary>
		/// Read from the hub on every access, so it always reflects the current service instance.
		/// </summary>
		private static DrawSettings VS => AppHub.Services.ViewSettings;
	}
}
