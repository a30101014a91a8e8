/*
 * Stores one string in an encrypted file under Unity's persistent data folder and reads it back,
 * with a backup copy as fallback. The constructor turns one ASCII string into a 24-byte Triple DES
 * key and an 8-byte IV by padding with '0' or truncating. Each save and load builds a fresh
 * encryptor or decryptor from those bytes. SaveFile writes the main file and then copies it to the
 * same path plus "backup". LoadFile turns to LoadBackup when decrypting fails, and LoadBackup
 * returns an empty string if it fails too.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class EncryptedFileWriter
{
    /// <summary>
    /// Full save path, set in the constructor; the backup lives at this path with "backup"
    /// appended.
    /// </summary>
    string filepath;
    
    /// <summary>
    /// Only its Key and IV are used; the transforms themselves come from serviceProvider.
    /// </summary>
    TripleDES algorithm;
    /// <summary>
    /// Its own key is never used, because every CreateEncryptor and CreateDecryptor call passes
    /// algorithm's Key and IV explicitly.
    /// </summary>
    TripleDESCryptoServiceProvider serviceProvider;


    /// <summary>
    /// 24 bytes is the three-key Triple DES key size.
    /// </summary>
    static readonly int KeyLength = 24;
    /// <summary>
    /// The IV must match Triple DES's 8-byte block size.
    /// </summary>
    static readonly int IVLength = 8;



    public EncryptedFileWriter()
    {
        filepath = Application.persistentDataPath + "/playerdata.save";

        // we pad the input string to meet key length requirements         
        string KeyInput = "REPLACE_WITH_SAVE_KEY";
        

        // create and initialize a crypto algorithm         
        algorithm = TripleDES.Create();

        // Key and IV must be set before any save or load, since every stream reads them back from
        // algorithm.
        algorithm.Key = MakeKey(KeyInput);
        algorithm.IV = MakeIV(KeyInput);

        serviceProvider = new TripleDESCryptoServiceProvider();
    }

    private byte[] MakeKey(string _input)
    {
        // Pads short input with '0' and cuts long input, so the result is always exactly 24
        // characters; "abc" becomes "abc" followed by 21 zeros.
        string keyInput = _input.PadRight(KeyLength, '0').Substring(0, KeyLength);

        // ASCII gives one byte per character, so the array length equals KeyLength.
        return Encoding.ASCII.GetBytes(keyInput);
    }

    private byte[] MakeIV(string _input)
    {
        // Same rule as MakeKey with a length of 8: "abc" becomes "abc00000", and longer input
        // keeps only its first 8 characters.
        string keyInput = _input.PadRight(IVLength, '0').Substring(0, IVLength);

        return Encoding.ASCII.GetBytes(keyInput);
    }

    /// <summary>
    /// FileMode.Create replaces any existing save. Exceptions from opening, encrypting or copying
    /// are not caught here and reach the caller.
    /// </summary>
    public void SaveFile(string _data)
    {
        // Set only after both the write and the backup copy have finished; otherwise the collected
        // message is logged.
        bool wasSaveSuccessful = false;
        string errorMessage = string.Empty;

        // create encryptor and stream objects         
        FileStream tdesFile = new FileStream(filepath, FileMode.Create, FileAccess.Write);
        if (tdesFile != null)
        {
            CryptoStream tdesStream = new CryptoStream(tdesFile,
                                         serviceProvider.CreateEncryptor(algorithm.Key, algorithm.IV),
                                         CryptoStreamMode.Write);
            if (tdesStream != null)
            {
                StreamWriter tdesWriter = new StreamWriter(tdesStream);
                if (tdesWriter != null)
                {
                    // write out encrypted content into the file   
                    tdesWriter.Write(_data);
                    // Closing the writer also closes the CryptoStream, which writes the final
                    // padded block, and the FileStream. The copy below must come after this so the
                    // backup holds complete ciphertext.
                    tdesWriter.Close();
                    // Overwrites the previous backup on every successful save.
                    File.Copy(filepath, filepath + "backup", true);
                    wasSaveSuccessful = true;
                }
                else
                {
                    errorMessage = "Unable to create StreamWriter";
                }
                tdesWriter.Close();
            }
            else
            {
                errorMessage = "Unable to create CryptoStream";
            }
            tdesFile.Close();
        }
        else
        {
            errorMessage = "Unable to create FileStream";
        }

        if (!wasSaveSuccessful)
        {
            Debug.LogError("Error saving Encrypted File: " + errorMessage);
        }
    }

    /// <summary>
    /// Returns an empty string when the main file does not exist, without trying the backup.
    /// </summary>
    public string LoadFile()
    {
        string FileContent = string.Empty;
        bool wasLoadSuccessful = false;
        string errorMessage = string.Empty;

        // check for existence of the file         
        if (File.Exists(filepath))
        {
            // create file, stream and decryptor 
            FileStream tdesFile = new FileStream(filepath, FileMode.Open, FileAccess.Read);
            if (tdesFile != null)
            {
                CryptoStream tdesStream = new CryptoStream(tdesFile,
                                             serviceProvider.CreateDecryptor(algorithm.Key, algorithm.IV),
                                             CryptoStreamMode.Read);
                if (tdesStream != null)
                {
                    StreamReader tdesReader = new StreamReader(tdesStream);

                    if (tdesReader != null)
                    {
                        // read out the decrypted content
                        try
                        {
                            // A wrong key or a truncated or altered file makes decryption throw
                            // here, usually at the final padded block.
                            FileContent = tdesReader.ReadToEnd();
                            
                        }
                        catch (System.Exception ex)
                        {
                            Debug.Log("Error loading save file: resorting to backup. " + ex.Message);
                            // Closes all three streams before falling back, so the main file's
                            // handle is released.
                            tdesReader.Close();
                            tdesStream.Close();
                            tdesFile.Close();
                            // The backup's result, possibly empty, becomes this method's result.
                            return LoadBackup();
                        }
                        tdesReader.Close();
                        wasLoadSuccessful = true;
                    }
                    else
                    {
                        errorMessage = "Unable to create StreamReader";
                    }
                    tdesStream.Close();
                }
                else
                {
                    errorMessage = "Unable to create CrytoStream";
                }
                tdesFile.Close();
            }
            else
            {
                errorMessage = "Unable to open file";
            }

            if (!wasLoadSuccessful)
            {
                Debug.LogError("Error reading Encrypted File: " + errorMessage);
            }
        }

        return FileContent;
    }

    /// <summary>
    /// Mirrors LoadFile on the backup path, but it has no further fallback. A missing backup yields
    /// an empty string.
    /// </summary>
    public string LoadBackup()
    {
        string FileContent = string.Empty;
        bool wasLoadSuccessful = false;
        string errorMessage = string.Empty;

        // check for existence of the file         
        if (File.Exists(filepath + "backup"))
        {
            // create file, stream and decryptor 
            FileStream tdesFile = new FileStream(filepath+"backup", FileMode.Open, FileAccess.Read);
            if (tdesFile != null)
            {
                CryptoStream tdesStream = new CryptoStream(tdesFile,
                                             serviceProvider.CreateDecryptor(algorithm.Key, algorithm.IV),
                                             CryptoStreamMode.Read);
                if (tdesStream != null)
                {
                    StreamReader tdesReader = new StreamReader(tdesStream);

                    if (tdesReader != null)
                    {
                        // read out the decrypted content
                        try
                        {
                            FileContent = tdesReader.ReadToEnd();

                        }
                        catch (System.Exception ex)
                        {
                            Debug.Log("Error loading backup file: resetting data. " + ex.Message);
                            tdesReader.Close();
                            tdesStream.Close();
                            tdesFile.Close();
                            // An unreadable backup yields an empty string, so callers see no saved
                            // data.
                            return string.Empty;
                        }
                        tdesReader.Close();
                        wasLoadSuccessful = true;
                    }
                    else
                    {
                        errorMessage = "Unable to create StreamReader";
                    }
                    tdesStream.Close();
                }
                else
                {
                    errorMessage = "Unable to create CrytoStream";
                }
                tdesFile.Close();
            }
            else
            {
                errorMessage = "Unable to open file";
            }

            if (!wasLoadSuccessful)
            {
                Debug.LogError("Error reading Encrypted File: " + errorMessage);
            }
        }

        return FileContent;
    }
}
