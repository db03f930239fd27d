// Stand-in for Easy Save 2's ES2Web (not served on NuGet), doing real HTTP to the URL it is given
// (the files put webfilename, tag and encrypt in its query). The exchange with the server:
//   Download: POST url, form mode=download            -> 2xx, body = the text stored under the tag
//   Upload:   POST url, form mode=upload&data=<text>  -> 2xx, empty body when stored
//   failure:  a non-2xx status whose body is the two-digit ES2 error code ("05": nothing is stored
//             under that file and tag); a status with another body gives its number as the code,
//             and no answer at all gives "00".
// text holds the body; Load<T>(tag) gives the downloaded text (the files load strings only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

public class ES2Web
{
	private static readonly HttpClient http = new HttpClient();

	private readonly string url;

	public bool isError;
	public string error;
	public string errorCode;
	public string text;

	public ES2Web(string url)
	{
		this.url = url;
	}

	public IEnumerator Download()
	{
		return Send(new Dictionary<string, string> { { "mode", "download" } });
	}

	public IEnumerator Upload(string data)
	{
		return Send(new Dictionary<string, string> { { "mode", "upload" }, { "data", data } });
	}

	public T Load<T>(string tag)
	{
		return (T)(object)text;
	}

	private IEnumerator Send(Dictionary<string, string> form)
	{
		isError = false;
		error = errorCode = text = null;
		Task<HttpResponseMessage> request = http.PostAsync(url, new FormUrlEncodedContent(form));
		while (!request.IsCompleted)
			yield return null;
		if (request.IsFaulted || request.IsCanceled)
		{
			Fail("00", request.Exception != null ? request.Exception.GetBaseException().Message : "request cancelled");
			yield break;
		}
		HttpResponseMessage response = request.Result;
		Task<string> body = response.Content.ReadAsStringAsync();
		while (!body.IsCompleted)
			yield return null;
		text = body.IsFaulted || body.IsCanceled ? string.Empty : body.Result;
		if (response.IsSuccessStatusCode)
			yield break;
		string code = text.Trim();
		if (code.Length == 2 && char.IsDigit(code[0]) && char.IsDigit(code[1]))
			Fail(code, code == "05" ? "No data is stored under this file and tag." : "The server reported ES2 error " + code + ".");
		else
			Fail(((int)response.StatusCode).ToString(), "HTTP " + (int)response.StatusCode + " " + response.ReasonPhrase);
	}

	private void Fail(string code, string message)
	{
		isError = true;
		errorCode = code;
		error = message;
	}
}
