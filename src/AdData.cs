/// <summary>
/// Holds an ad's image URL, ad URL and duration in seconds, each stored exactly as set, without
/// checks.
/// </summary>
public class AdData 
{
	private string _imageURL;
	private string _adUrl;
	private int _duration_Sec;

	public AdData() 
	{
		// Both strings start empty rather than null, and the duration starts at five.
		ImageURL = string.Empty;
		AdURL = string.Empty;
		Duration_Sec = 5;
	}

	public string ImageURL 
	{
		get { return _imageURL; }
		set { _imageURL = value; }
	}

	public string AdURL 
	{
		get { return _adUrl; }
		set { _adUrl = value; }
	}

	public int Duration_Sec 
	{
		get { return _duration_Sec; }
		set { _duration_Sec = value; }
	}

}
