// Stand-in for the Blowfish cipher class bundled with the game; the block cipher is BouncyCastle's BlowfishEngine.
using System;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

/// <summary>
/// Blowfish in ECB and CBC modes. Input is zero-padded to whole 8-byte blocks, and decryption
/// drops the trailing zero bytes, so text round-trips without the callers handling lengths.
/// The string forms carry the cipher text as hex and the plain text as UTF-8.
/// </summary>
public class Blowfish
{
	private const int BLOCK_SIZE = 8;

	private readonly KeyParameter m_Key;
	private byte[] m_IV;

	/// <summary>
	/// Key given as hex digits, e.g. "594f5552" for the bytes of "YOUR".
	/// </summary>
	public Blowfish(string _hexKey) : this(HexToBytes(_hexKey))
	{
	}

	public Blowfish(byte[] _key)
	{
		m_Key = new KeyParameter(_key);
	}

	/// <summary>
	/// The 8-byte initialisation vector that CBC calls start from; it must be set before them.
	/// </summary>
	public byte[] IV
	{
		get { return m_IV; }
		set { m_IV = value; }
	}

	public byte[] Encrypt_CBC(byte[] _plain)
	{
		return Crypt(new CbcBlockCipher(new BlowfishEngine()), true, WithIV(), _plain);
	}

	public byte[] Decrypt_CBC(byte[] _cipher)
	{
		return TrimZeros(Crypt(new CbcBlockCipher(new BlowfishEngine()), false, WithIV(), _cipher));
	}

	public byte[] Encrypt_ECB(byte[] _plain)
	{
		return Crypt(new BlowfishEngine(), true, m_Key, _plain);
	}

	public byte[] Decrypt_ECB(byte[] _cipher)
	{
		return TrimZeros(Crypt(new BlowfishEngine(), false, m_Key, _cipher));
	}

	/// <summary>
	/// UTF-8 text in, lower-case hex cipher text out.
	/// </summary>
	public string Encrypt_ECB(string _plainText)
	{
		byte[] cipher = Encrypt_ECB(Encoding.UTF8.GetBytes(_plainText));
		StringBuilder hex = new StringBuilder(cipher.Length * 2);
		foreach (byte b in cipher)
		{
			hex.Append(b.ToString("x2"));
		}
		return hex.ToString();
	}

	/// <summary>
	/// Hex cipher text in, UTF-8 text out.
	/// </summary>
	public string Decrypt_ECB(string _cipherHex)
	{
		return Encoding.UTF8.GetString(Decrypt_ECB(HexToBytes(_cipherHex)));
	}

	private ICipherParameters WithIV()
	{
		if (m_IV == null)
		{
			throw new InvalidOperationException("Blowfish IV must be set before a CBC call");
		}
		return new ParametersWithIV(m_Key, m_IV);
	}

	private static byte[] Crypt(IBlockCipher _cipher, bool _encrypt, ICipherParameters _params, byte[] _data)
	{
		_cipher.Init(_encrypt, _params);
		byte[] output = new byte[(_data.Length + BLOCK_SIZE - 1) / BLOCK_SIZE * BLOCK_SIZE];
		Buffer.BlockCopy(_data, 0, output, 0, _data.Length);
		for (int i = 0; i < output.Length; i += BLOCK_SIZE)
		{
			_cipher.ProcessBlock(output, i, output, i);
		}
		return output;
	}

	private static byte[] TrimZeros(byte[] _data)
	{
		int length = _data.Length;
		while (length > 0 && _data[length - 1] == 0)
		{
			length--;
		}
		byte[] trimmed = new byte[length];
		Buffer.BlockCopy(_data, 0, trimmed, 0, length);
		return trimmed;
	}

	private static byte[] HexToBytes(string _hex)
	{
		if (_hex.Length % 2 != 0)
		{
			throw new FormatException("Hex text must have an even number of digits");
		}
		byte[] bytes = new byte[_hex.Length / 2];
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = Convert.ToByte(_hex.Substring(i * 2, 2), 16);
		}
		return bytes;
	}
}
