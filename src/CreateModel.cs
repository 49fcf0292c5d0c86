/*
 * Model holding a list of CreateInfo records and one current CreateInfo, both created empty; each
 * setter replaces the stored instance.
 */
using System.Collections.Generic;

public class CreateModel : ModelsBase {
	private List<CreateInfo> m_CreateInfoList = new List<CreateInfo> ();
	private CreateInfo m_CreateInfo = new CreateInfo();
	public  List<CreateInfo>  CreateInfoList {
		get{return m_CreateInfoList;}
		set{m_CreateInfoList = value;}
	}
	public  CreateInfo  CreateInfo {
		get{return m_CreateInfo;}
		set{m_CreateInfo = value;}
	}
}
