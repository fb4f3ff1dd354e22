/*
 * Holds the game's Vietnamese display text as public static string fields, grouped by scene: help,
 * login, register, shop, table creation, feedback, home, invitations, rules, profile, settings,
 * achievements, tournaments and notices. Only about is computed, and it joins three channelCode
 * values into a version block once, when the type is first initialized. The fields are mutable
 * statics rather than constants, so any code can replace a label at run time and every later read
 * sees the new text. Nothing is stored per instance.
 */
namespace UnityPluginForWindowsPhone {
		public class LanguageScene
		{
			
				/// <summary>
				/// Creates an instance that holds nothing, because every member is static and is
				/// read as LanguageScene.field without an object.
				/// </summary>
				public LanguageScene ()
				{
				}
		
				/****************************** String for scene Help ***********************************/
				public static string about = "Phiên bản: " + channelCode.phienbanbuild + "\n\nCập nhật: " + channelCode.ngaycapnhat + "\n\nMã phiên bản: " + channelCode.vcode + "\n\nKích cỡ: 38Mb\n\nNgôn ngữ: Tiếng việt\n\nPhát triển bởi: G-Studio\n\n2014 Copyright";

				/// <summary>
				/// The seven item strings read as reasons for getting in touch: liking or disliking
				/// the game, needing help, being unable to get into play, reporting an error,
				/// suggesting an upgrade, or another reason.
				/// </summary>
				public static string itemthich = "Tôi thích Cơ thủ Pro";
				public static string itemghet = "Tôi ghét Cơ thủ Pro";
				public static string itemcantrogiup = "Tôi cần trợ giúp";
				public static string itemkhongvochoidc = "Tôi không vào chơi được";
				public static string itemthongbaoloi = "Thông báo lỗi";
				public static string itemgopynangcap = "Góp ý nâng cấp";
				public static string itemlydokhac = "Lý do khác";
		
		
				/************************* String for scene Login *****************************/
				public static string login = "ĐĂNG NHẬP";
				/// <summary>
				/// Field labels for the login form. remembertlogin keeps its spelling as a field
				/// name and reads "Remember password".
				/// </summary>
				public static string account = "Tài khoản";
				public static string password = "Mật khẩu";
				public static string remembertlogin = "Nhớ mật khẩu";
		
		
				/************************* String for scene Register *****************************/
				public static string register = "ĐĂNG KÝ";
				/// <summary>
				/// retypepass has the same text as retynewpasssetting in the password-change group,
				/// but the two are separate fields, so editing one leaves the other unchanged.
				/// </summary>
				public static string retypepass = "Nhắc lại mật khẩu";
				/// <summary>
				/// These are prompts asking the player to enter an account name and a password.
				/// </summary>
				public static string inputaccounthere = "Nhập tên tài khoản";
				public static string inputpasswordhere = "Nhập mật khẩu";
				
				/************************* String for scene Shop *****************************/
				public static string gamemode = "CHẾ ĐỘ CHƠI";
		
				/************************* String for scene CreateTable *****************************/
				public static string entryfee50 = "Phí tham gia: 50";
		
				/************************* String for scene Feedback *****************************/
				public static string readsonsfeedback = "Lý do góp ý:";
				/// <summary>
				/// readsonsfeedback heads the list of reasons. These two strings label and prompt
				/// the free-text feedback message.
				/// </summary>
				public static string contentfeedback = "Nội dung góp ý:";
				public static string enteryourfeedback = "Nhập nội dung góp ý ở đây";
				
				/************************* String for scene Home *****************************/
				public static string moiban = "Mời bạn";
				/// <summary>
				/// Home-scene labels. lbtattaygame and lballgoldtattay belong to the all-in mode
				/// described in hcm, where the stake equals the smaller Gold balance of the two
				/// players and winning two of three games decides the match.
				/// </summary>
				public static string nhanngay = "Nhận ngay";
				public static string thanhtich = "Thành tích";
				public static string nhanthuong = "Nhận thưởng";
				public static string gopy = "Góp ý";
				public static string lbshop = "Cửa hàng";
				public static string lbrank = "Xếp hạng";
				/// <summary>
				/// This reads "Show play invitations". It differs in wording from
				/// showinvitationtoplay in the settings group, which mentions the invitation
				/// dialog.
				/// </summary>
				public static string lbhienthiloimoi = "Hiển thị lời mời chơi";
				public static string lbtattaygame = "TẤT TAY";
				public static string lballgoldtattay = "Tất cả Gold";
		
				/************************* String for scene InviteToPlay *****************************/
				public static string inviteplaydialog = "mời bạn chơi";
				/// <summary>
				/// Labels for the invitation dialog and the online-player list.
				/// </summary>
				public static string prize = "Tiền thưởng:";
				public static string playersonline = "Người chơi Online";
				/// <summary>
				/// entryfee stops at the colon and carries no amount, whereas entryfee50 fixes the
				/// amount 50 in its text.
				/// </summary>
				public static string entryfee = "Phí tham gia:";
				public static string typegame8ball = "Kiểu chơi: 8 bi";
				/// <summary>
				/// The call-pocket labels vary along two lines: whether a pocket is called for
				/// every ball or only for the 8 ball, and whether the guide line is shown. The
				/// noguideline variants add "no guide line".
				/// </summary>
				public static string callpocket = "Chọn lỗ";
				public static string callpocketon8ball = "Chọn lỗ đánh bi 8";
				public static string standard = "Tiêu chuẩn";
				public static string callpocketon8ballnoguiline = "Chọn lỗ bi 8- Không đường dẫn";
				public static string callpocketnoguideline = "Chọn lỗ - Không đường dẫn";
				
		
				/*[NOTE] Luật chơi*/
				public static string hcm = "Tất tay:\n- Thắng 2/3 trận\n- Số Gold cược là bằng số Gold của người ít hơn\nLuật chơi:\n- Đánh bi số 8 vào lỗ sau khi đánh hết các bi trong khoang\n- Đánh bi 8 vào lỗ đã chọn\nThua ngay:\n- Chưa đánh hết khoang đã đánh bi 8 vào lỗ\n- Đánh bi cái và bi số 8 vào lỗ\n- Đánh bi 8 vào lỗ khác lỗ đã chọn";
				/// <summary>
				/// hanoi is the plainest rule text: clear your group of balls, then pot the 8. You
				/// lose by potting the 8 before the group is cleared, or by potting the cue ball
				/// together with the 8.
				/// </summary>
				public static string hanoi = "Luật chơi: Đưa các bi trong khoang và bi 8 vào lỗ.\nThua cuộc:\n- Đưa bi 8 vào lỗ khi chưa hết khoang bi.\n- Đưa bi cái và bi số 8 vào lỗ.";
		
				/// <summary>
				/// moscow adds calling the pocket for the 8 ball. It also loses the game when the 8
				/// goes into a pocket other than the called one, or when any ball does.
				/// </summary>
				public static string moscow = "Luật chơi:\n-Đưa các bi trong khoang và bi 8 vào lỗ.\n-Chọn lỗ đánh bi 8.\nThua cuộc:\n-Đưa bi 8 vào lỗ khi chưa hết khoang bi.\n-Đưa bi cái và bi số 8 vào lỗ.\n-Đưa bi 8 vào lỗ khác lỗ đã chọn.\n-Đưa bi vào khác lỗ đã chọn.";
				
				/// <summary>
				/// tokyo requires the group balls to go into called pockets as well. A group ball
				/// in the wrong pocket costs only the turn, while the 8 in the wrong pocket still
				/// loses the game.
				/// </summary>
				public static string tokyo = "Luật chơi:\n-Đưa các bi trong khoang vào lỗ đã chọn.\n-Đánh bi 8 vào lỗ đã chọn\nThua ngay:\n-Đưa bi 8 vào lỗ khi chưa hết khoang bi.\n-Đưa bi cái và bi số 8 vào lỗ.\n-Đưa bi 8 vào khác lỗ đã chọn.\nMất lượt\n-Đưa bi vào khác lỗ đã chọn.";
				
				
				/*[NOTE] Cac chuc danh lon nhat o game bida*/
				public static string vietnamtour = "Luật giải đấu:\n-Thắng tất cả các đối thủ cùng giải đấu\nLuật chơi trong bàn:\n- Đưa các bi trong khoang và bi 8 vào lỗ.\nThua cuộc:\n- Đưa bi 8 vào lỗ khi chưa hết khoang bi.\n- Đưa bi cái và bi số 8 vào lỗ.";
				/// <summary>
				/// Each tour text opens with the same tournament rule, beating every opponent in
				/// the event. The table rules then differ: vietnamtour matches hanoi, chinatour
				/// adds a called pocket for the 8, germantour also removes the guide line, and
				/// americatour calls pockets for the group balls too.
				/// </summary>
				public static string chinatour = "Luật giải đấu:\n-Thắng tất cả các đối thủ cùng giải đấu\nLuật chơi trong bàn:\n- Đưa các bi trong khoang và bi 8 vào lỗ.\n-Chọn lỗ đánh bi 8\nThua cuộc:\n- Đưa bi 8 vào lỗ khi chưa hết khoang bi, sai lỗ đã chọn.\n- Đưa bi cái và bi số 8 vào lỗ.";
				public static string germantour = "Luật giải đấu:\n- Thắng tất cả các đối thủ cùng giải đấu\nLuật chơi trong bàn:\n- Đưa các bi trong khoang và bi 8 vào lỗ.\n- Chọn lỗ đánh bi 8.\n- Không có đường dẫn.\nThua cuộc:\n- Đưa bi 8 vào lỗ khi chưa hết khoang bi, sai lỗ đã chọn.\n- Đưa bi cái và bi số 8 vào lỗ.";
				public static string americatour = "Luật giải đấu:\n- Thắng tất cả các đối thủ cùng giải đấu\nLuật chơi trong bàn:\n- Đưa các bi trong khoang vào lỗ đã chọn.\n- Đưa bi 8 vào lỗ đã chọn.\n- Không có đường dẫn.\nThua cuộc:\n- Đưa bi 8 vào lỗ khi chưa hết khoang bi, sai lỗ đã chọn.\n- Đưa bi cái và bi số 8 vào lỗ.";
		
				/* [NOTE] Thanh sức mạnh khi cơ thủ chuẩn bị đánh bóng*/
				public static string force = "Sức mạnh";
				/// <summary>
				/// Labels for the shot bars: power, guide line and spin.
				/// </summary>
				public static string aim = "Đường dẫn";
				public static string spin = "Độ xoáy";
				
				
				/* Note - Nâng cấp hiển thị điểm VIP : */
				public static string earnvippointsbuypurchasingdiamondsorgold = "Mua Gold và Kim cương để tăng điểm VIP ";
				/// <summary>
				/// Labels for the VIP panel: membership tier, points, and the Gold and diamond
				/// purchases that raise the points.
				/// </summary>
				public static string youare = "Thành viên";
				public static string vippoint = "Điểm VIP";
				public static string buygolds = "Mua Golds";
				public static string buydiamond = "Mua Kim cương";
				/// <summary>
				/// freegold is the one English text in this group.
				/// </summary>
				public static string freegold = "Free Golds";
		
				/* Note - Thông báo chưa có trong danh sách trong profile  khi số bạn ít hơn cần thông báo*/
				public static string nofriend = "Chưa có bạn bè!";
				
				/* Note - Bảng hoa của profile */
				public static string numberhoa = "STT";
				/// <summary>
				/// All-caps column headers for the friends table in the profile. numberhoa is the
				/// serial-number column.
				/// </summary>
				public static string playernamehoa = "TÊN BẠN";
				public static string levelhoa = "CẤP ĐỘ";
				public static string achievementhoa = "TRÌNH ĐỘ";
				public static string inviteplayhoa = "MỜI CHƠI";
		
				/* Note: Chưa có khuyến mãi khi Promotion không có gì => xuống dòng vẫn cần nói Không có dữ liệu" */
				public static string noreward = "Chưa có thưởng!";
				/// <summary>
				/// Empty-state texts for when there is no reward or no promotion to show.
				/// </summary>
				public static string nopromotion = "Chưa có khuyến mại!";
				public static string shareappswithyourfriend = "Chia sẻ trò chơi với bạn bè";
				/// <summary>
				/// Account and settings menu labels.
				/// </summary>
				public static string loginfacebook = "Đăng nhập Facebook";
				public static string loginzalravan = "Đăng nhập Zalravan";
				public static string loginguestaccount = "Tài khoản khách";
				public static string changepassword = "Đổi mật khẩu";
				public static string moregame = "Game khác";
				public static string help = "Trợ giúp";
				public static string sound = "Âm thanh";
				public static string showinvitationtoplay = "Hiển thị hộp thoại mời chơi";
				/// <summary>
				/// cahngepasssetting is the all-caps heading of the password-change form, while
				/// changepassword is the menu entry.
				/// </summary>
				public static string cahngepasssetting = "ĐỔI MẬT KHẨU";
				public static string oldpasssetting = "Mật khẩu cũ";
				public static string newpasssetting = "Mật khẩu mới";
				public static string retynewpasssetting = "Nhắc lại mật khẩu";
		
				/*Bảng thành tích khằng định bản thân*/
				public static string rank = "Trình độ:";
				/// <summary>
				/// Achievement labels. Each ends with a colon and has no value in its text.
				/// </summary>
				public static string totalwinnings = "Tổng tiền cao nhất từng có:";
				public static string earnwinnings = "Số tiền kiếm được:";
				public static string winthebiggest = "Thắng được lớn nhất:";
				public static string tournamentwon = "Chiến thắng giải đấu:";
				public static string gamewon = "Chiến thắng:";
				public static string winpercentage = "Tỷ lệ thắng:";
				public static string winstreak = "Chiến thắng liên tiếp:";
				public static string ballsintothehole = "Bi vào lỗ:";
		
				/*Thông tin bạn mới*/
				public static string newestfriends = "Bạn mới";
				/// <summary>
				/// Headers for the new-friends view. The last three are all-caps category titles.
				/// </summary>
				public static string newestachievement = "Thành tích mới:";
				public static string playvswinhoa = "ĐỐI KHÁNG";
				public static string tournamenthoa = "GIẢI ĐẤU";
				public static string winningshoa = "CAO THỦ";

				/*Thông tin tournament*/
				public static string timeremaininghoa = "THỜI GIAN CÒN";
				/// <summary>
				/// Tournament standings headers. Unlike most labels in this group,
				/// sosanvodichgiaidau has no trailing colon.
				/// </summary>
				public static string tophoa = "HẠNG";
				public static string victorieshoa = "TRẬN THẮNG";
				public static string tienthanghoa = "TIỀN THẮNG";
				public static string sosanvodichgiaidau = "Số lần vô địch giải đấu";
				public static string giaithuonghoa = "GIẢI THƯỞNG:";
				public static string top3awards = "3 giải thưởng cao nhất";				
		

		
				/* Note: thông tin chi tiết về giải đấu Tournament*/
				public static string kieuchoitieuchuan = "Kiểu chơi:";
				/// <summary>
				/// theleloaitructiep ("single elimination") and socothu8 ("8 players") fix the
				/// format in the text itself, so a bracket of another size needs new strings.
				/// </summary>
				public static string theleloaitructiep = "Thể lệ: loại trực tiếp";
				public static string socothu8 = "Số cơ thủ: 8";
				public static string phithamgia = "Phí tham gia";
				public static string mienphi = "Miễn phí";
				public static string prizetour = "Giải thưởng";
				public static string vongloai = "Vòng loại";
				public static string vongchungket = "Chung kết";
		
				
				/* Note: Thông báo *//* Thong bao mat mang */
				public static string noconnection = "Mất kết nối, Vui lòng kết nối để sử dụng!";
				/// <summary>
				/// noconnection reports a lost connection, while nonetwork reports that no network
				/// has been connected yet.
				/// </summary>
				public static string level = "Cấp độ";
				/// <summary>
				/// This text says the player's level is too low for the room.
				/// </summary>
				public static string youarenotgoldtoplay = "Bạn chưa đủ cấp độ tham gia cửa chơi!";
				/// <summary>
				/// doyouwantexitthegame and doyouwanttoquit hold identical text but are separate
				/// fields.
				/// </summary>
				public static string doyouwantexitthegame = "Bạn có muốn thoát không?";
				/// <summary>
				/// The update prompt lists new features and says account data is kept through the
				/// update.
				/// </summary>
				public static string upateversion = "Mời cập nhật phiên bản mới:\n- Nhiều chưc năng mới\n- Giao diện thân thiện\nKhi cập nhật thông tin tài khoản của bạn được giữ nguyên. Xin cảm ơn!";
				public static string contentrategame = "Mời bạn đánh giá trò chơi?";
				public static string baotrihethong = "Hệ thống đang bảo trì, vui lòng quay lại sau!";
				public static string nonetwork = "Chưa kết nối mạng, Vui lòng kết nối để sử dụng!";
				public static string notgoldtoplaytournament = "Bạn chưa đủ Gold để vào chơi giải đấu!";
				public static string thongbaohoa = "Thông báo";
				public static string doyouwanttoquit = "Bạn có muốn thoát không?";
		
				/// <summary>
				/// Labels for buying lucky-box spins, for sharing a spin, and for the two
				/// tournament invitation stages.
				/// </summary>
				public static string spinpurchase = "MUA LƯỢT";
				public static string ihavejustspinnedluckybox = "Tôi vừa quay may mắn";
				public static string finalroundinvitation = "Mời chơi Chung kết";
				public static string tournamentinvitation = "Mời chơi Vòng loại";
		}
}
